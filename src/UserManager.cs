/*
 * Keeps the player's total attempts and cleared stages in a UserProperty that is
 * binary-serialized, Base64-encoded and stored in PlayerPrefs under "UserProperty". Initialize
 * loads it, or creates and saves a fresh one when the key is absent, and every change saves at
 * once. Clearing a new stage also reports leaderboard scores and achievements to the game-service
 * manager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PelbeLor.Library;

[Serializable]
public class UserProperty {
	public int totalAttempts = 0;
	public List<int> clearList = new List<int>();
}

public class UserManager : PelbeLor.Library.Unity.TMonoSingleton<UserManager> {
	const string m_kUserString = "UserProperty";

    public int TotalAttemtps {
        get {
            return m_userProperty.totalAttempts;
        }
    }

	UserProperty m_userProperty;

	public override void Initialize () {
		loadProperty ();
	}

	void initProperty() {
		m_userProperty = new UserProperty ();
		saveProperty (false);
	}

	public bool SaveProperty(bool isForce) {
		return saveProperty(isForce);
	}

	bool saveProperty(bool isForce = false) {
		if (false == save (m_userProperty, m_kUserString)) {
			return false;
		}

		return true;
	}

	bool save(UserProperty property, string key) {
		byte[] bytes = BinaryUtil<UserProperty>.Serialize (property);

		PlayerPrefs.SetString (key, Utility.BytesToBase64String (bytes));
		// Writes to disk on every save, not only at quit.
		PlayerPrefs.Save ();
		return true;
	}

	bool loadProperty() {
		if (PlayerPrefs.HasKey (m_kUserString)) {
			m_userProperty = BinaryUtil<UserProperty>.Deserialize(Utility.Base64StringToBytes (PlayerPrefs.GetString (m_kUserString)));
		} else {
			initProperty ();
		}

		return true;
	}

	public bool IsClearStage(int stage) {
		// Find returns 0 when nothing matches, so stage numbers must be nonzero; e.g. with list
		// {1, 2} and stage 3, Find gives 0, so the result is false.
		return 0 != m_userProperty.clearList.Find ( x => x == stage );
	}

	public void ClearStage(int stage) {
		if (false == IsClearStage (stage)) {
			m_userProperty.clearList.Add (stage);
            saveProperty(false);

            DRABEROGameServiceManager.Instance.ReportScoreLeaderBoard("toplevels", stage);
            if (LogicConstants.kMaxStage == stage) {
                DRABEROGameServiceManager.Instance.ReportScoreLeaderBoard("totalattempts", m_userProperty.totalAttempts);
            }
            
            // Thresholds are cumulative: newly clearing stage 30 sends both clear10 and clear25.
            if (stage >= 10) {
                DRABEROGameServiceManager.Instance.UnLockAchievement("clear10", 100.0f);
            }

            if (stage >= 25) {
                DRABEROGameServiceManager.Instance.UnLockAchievement("clear25", 100.0f);
            }

            if (stage >= 50) {
                DRABEROGameServiceManager.Instance.UnLockAchievement("clear50", 100.0f);
            }

            if (stage >= 75) {
                DRABEROGameServiceManager.Instance.UnLockAchievement("clear75", 100.0f);
            }

            if (stage >= 100) {
                DRABEROGameServiceManager.Instance.UnLockAchievement("clear100", 100.0f);
            }
            
		}
	}

	public int LastClearStage() {
		// Returns the count, not the highest stage, so this assumes stages are cleared in order
		// without gaps; {1, 2, 3} gives 3.
		return m_userProperty.clearList.Count;
	}

	public void IncreaseAttempts() {
		m_userProperty.totalAttempts++;
        saveProperty(false);
	}
}

/*
 * Stage-list button. SetStage stores the stage number and shows it on the child "LbStage". A click
 * plays a sound, closes the list and starts that stage.
 */
using UnityEngine;

public class UIBtStage : MonoBehaviour {
	int m_stage;

	public int Stage
	{
		get { return m_stage; }
	}

	public void SetStage(int stage)
	{
		m_stage = stage;
		transform.FindChild("LbStage").GetComponent<UILabel>().text = stage.ToString();
	}

	public void OnClickBt()
	{
		SoundManager.Instance.PlayFx(SoundFxType.kFx3);

		UIManager.Instance.UIStage.Close();
		GameManager.Instance.StartStage(m_stage);
	}
}

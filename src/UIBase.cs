/*
 * Base for UI panels. It provides lazy initialization through checkInitialize, a depth (1 by
 * default), and back-key handling that closes an active panel and returns true to say the key was
 * used.
 */
using UnityEngine;

public abstract class UIBase : MonoBehaviour, IUI {
	protected bool m_isInitialized = false;
	public abstract void Initialize();
	public abstract void Close();

	protected void checkInitialize()
	{
		if(!m_isInitialized)
		{
			Initialize();
		}
	}

	public virtual int GetDepth()
	{
		return 1;
	}

	public virtual bool IsActive()
	{
		return this.gameObject.activeSelf;
	}

	public virtual bool OnBackPressed()
	{
		if(IsActive())
		{
			Close();
			return true;
		}
		
		return false;
	}
}

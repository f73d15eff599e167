/*
 * Contract for UI screens: back-button handling, a depth value, closing and initialization.
 */
using UnityEngine;

public interface IUI
{
	bool		OnBackPressed();
	int 		GetDepth();
	void		Close();
	void		Initialize();
}

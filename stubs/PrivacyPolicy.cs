// Stand-in for the maker's privacy policy window (MIVEFEN.Other.Info.PrivacyPolicy): the scene
// holds its content; Close() hides the window and raises onClosed(true).
using System;
using UnityEngine;

namespace MIVEFEN.Other.Info
{
	public class PrivacyPolicy : MonoBehaviour
	{
		public static event Action<bool> onClosed;

		public void Close(){
			gameObject.SetActive(false);
			if(onClosed != null) onClosed(true);
		}
	}
}

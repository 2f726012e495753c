/*
 * Checks whether the server can be reached by posting a form, and records whether the reply had no
 * error and carried a CRYPTO response header.
 */
using System.Collections;
using UnityEngine;

public class InternetConnection : MonoBehaviour
{
	private bool _isAvailable;

	private IEnumerator Check()
	{
		WWWForm form = new WWWForm();
		form.AddField("crypto", GetOffMyLawn.Utils.MD5("SERVER_SECRET_PLACEHOLDER"));
		form.AddField("query", "net");
		WWW www = new WWW("http://games.studio.example/get-off-my-lawn/", form);
		yield return www;
		// Both conditions must hold. A network error or a missing header sets IsAvailable to
		// false.
		if (www.error == null && www.responseHeaders.ContainsKey("CRYPTO"))
		{
			this._isAvailable = true;
		}
		else
		{
			this._isAvailable = false;
		}
		yield break;
	}

	public bool IsAvailable
	{
		get
		{
			return this._isAvailable;
		}
	}
}

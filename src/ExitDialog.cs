/*
 * Shows and hides the quit dialog: holding Escape slides it to the origin, sets GameManager's
 * b_ExitDialogEnable and disables playbtn and ratebtn. BtnNo or BtnRate slide it back to x = 10
 * and undo both.
 */
using UnityEngine;

public class ExitDialog : MonoBehaviour
{
    private void Update()
    {
        // GetKey is true on every frame the key is held, so the tween and button changes repeat
        // each frame until release.
        if (UnityEngine.Input.GetKey(KeyCode.Escape))
        {
            iTween.MoveTo(base.gameObject, iTween.Hash("position", new Vector3(0f, 0f, 0f), "easeType", iTween.EaseType.easeOutQuad, "time", 0.3f, "oncomplete", string.Empty, "oncompletetarget", base.gameObject));
            GameManager.Instance.b_ExitDialogEnable = true;
            GameObject.Find("playbtn").GetComponent<tk2dButton>().enabled = false;
            GameObject.Find("ratebtn").GetComponent<tk2dButton>().enabled = false;
        }
    }

    private void BtnYes()
    {
        // Application.Quit has no effect when running inside the Unity editor.
        UnityEngine.Application.Quit();
    }

    private void BtnNo()
    {
        GameManager.Instance.b_ExitDialogEnable = false;
        iTween.MoveTo(base.gameObject, iTween.Hash("position", new Vector3(10f, 0f, 0f), "easeType", iTween.EaseType.easeOutQuad, "time", 0.3f, "oncomplete", string.Empty, "oncompletetarget", base.gameObject));
        GameObject.Find("playbtn").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("ratebtn").GetComponent<tk2dButton>().enabled = true;
    }

    private void BtnRate()
    {
        TsAdsManager.RateUs();
        GameManager.Instance.b_ExitDialogEnable = false;
        // Like BtnNo, this unlocks playbtn and ratebtn again.
        iTween.MoveTo(base.gameObject, iTween.Hash("position", new Vector3(10f, 0f, 0f), "easeType", iTween.EaseType.easeOutQuad, "time", 0.3f, "oncomplete", string.Empty, "oncompletetarget", base.gameObject));
        GameObject.Find("playbtn").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("ratebtn").GetComponent<tk2dButton>().enabled = true;
    }
}

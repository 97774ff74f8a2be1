using UnityEngine;

/// <summary>
/// The shared dialogs of every window: the lack dialogs, the friend invitation, the map selector,
/// the input mask, the centre tip and the confirm dialog.
/// </summary>
public class WindowCommonUI : MonoBehaviour
{
    public LackShowPanel lessCreatTicket;
    public LackShowPanel lessClover;
    public LackShowPanel lessGold;
    public LackTicketPanel lessTicket;
    public FriendInvitationBeh friendInviteBeh;
    public UIPanel selectMapPanel;
    public UIPanel maskPanel;

    /// <summary>
    /// The centre tip and how long it stays.
    /// </summary>
    public UILabel tipsLabel;
    public float tipsTime = 2f;

    /// <summary>
    /// The confirm dialog with two buttons.
    /// </summary>
    public GameObject sureCancleAlert;
    public UILabel sureCancleText;
    public UILabel sureBtnLabel;
    public UILabel cancleBtnLabel;

    /// <summary>
    /// The message dialog with a close button.
    /// </summary>
    public GameObject noTitleCloseAlert;

    private static WindowCommonUI instance;
    private GameObject alertTarget;
    private string sureMethod;
    private string cancleMethod;

    public static WindowCommonUI Instance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Shows the text in the tip under the given parent (under these dialogs when that parent is
    /// hidden), and hides it after tipsTime.
    /// </summary>
    public void TipsScreenCenter(Transform parent, string text, bool isShowOnMain)
    {
        tipsLabel.text = text;
        tipsLabel.transform.parent = parent.gameObject.activeInHierarchy ? parent : transform;
        tipsLabel.gameObject.SetActive(true);
        CancelInvoke("HideTips");
        Invoke("HideTips", tipsTime);
    }

    private void HideTips()
    {
        tipsLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens the confirm dialog; its buttons call the named methods on the target by SendMessage.
    /// </summary>
    public void TipsTextSureCancleNoTitleAlert(Transform parent, string text, GameObject target, string cancleMethod, string sureMethod, string param, string sureText, string cancleText, bool showClose)
    {
        alertTarget = target;
        this.cancleMethod = cancleMethod;
        this.sureMethod = sureMethod;
        sureCancleText.text = text;
        cancleBtnLabel.text = cancleText;
        sureBtnLabel.text = sureText;
        sureCancleAlert.SetActive(true);
    }

    /// <summary>
    /// The confirm dialog's sure button.
    /// </summary>
    public void OnAlertSureClick()
    {
        alertTarget.SendMessage(sureMethod);
    }

    /// <summary>
    /// The confirm dialog's cancel button.
    /// </summary>
    public void OnAlertCancleClick()
    {
        alertTarget.SendMessage(cancleMethod);
    }

    public void TipsTextSureCancleNoTitleClose()
    {
        sureCancleAlert.SetActive(false);
    }

    public void TipsTextNoTitleCloseBtnClose()
    {
        noTitleCloseAlert.SetActive(false);
    }

    public void CloseAllAlert()
    {
        sureCancleAlert.SetActive(false);
        noTitleCloseAlert.SetActive(false);
    }
}

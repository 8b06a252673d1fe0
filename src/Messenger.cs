using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// One mail or gift row in the message list; pressing its button opens it by MessageType.
/// </summary>
public class Messenger : MonoBehaviour {

    #region Fields

    public ObscuredBool hasExpiration;

    public Dictionary<string, object> ContentGift = new Dictionary<string, object>();

    public ObscuredBool AlreadyOpen;
    public ObscuredBool HasBody;

    // IMAGE OF SENDER
    public UITexture Pic;
    // NAME OF SENDER
    public UILabel From;

    // MAIL ICON
    public UISprite MailType;
    // MAIL'S TITLE
    public UILabel Subject;
    // HOW LONG BEFORE THE MAIL DELETES ITSELF
    public UILabel Expire;
    // WHAT IS BEING DELIVERED
    public string MessageBody;

    // TYPE OF MESSAGE THAT HAS BEEN DELIVERED
    public _MessageType MessageType;

    // BUTTON THAT WILL OPEN MESSAGE
    public GameObject OpenMessageButton;

    #endregion

    #region Methods

    /// <summary>
    /// This method is triggered when the player presses the button to open the contents of the message or the message itself
    /// </summary>
    public void OpenMessage() {
        switch (MessageType) {
            case _MessageType.Mail: // IF THIS MESSAGE IS A MAIL
                OpenMail();
                break;
            case _MessageType.Gift: // IF THIS MESSAGE IS A GIFT
                OpenGift();
                break;
        }
    }

    /// <summary>
    /// This method handles the opening of gifts when pressed
    /// </summary>
    private void OpenGift() {

        // AlreadyOpen makes the gift claimable only once, even if the press arrives again.
        if (!AlreadyOpen) {
            AlreadyOpen = true;

            // A gift without a body is greyed out, made unclickable and handed to DeleteMail with
            // its contents.
            if (!HasBody) {
                OpenMessageButton.GetComponent<BoxCollider>().enabled = false;
                OpenMessageButton.GetComponent<UISprite>().color = Color.grey;
                DatabaseController.Instance.DeleteMail(gameObject.name, transform, ContentGift);

            }
        }

    }

    /// <summary>
    /// This method handles the opening of messages when pressed
    /// </summary>
    private void OpenMail() {
    }

    #endregion
    #region Default Methods

    void Start() {
        // Rows without an expiry hide the expiry label.
        if (hasExpiration == false)
            NGUITools.SetActive(Expire.gameObject, false);
        else
            ExpireTime();
    }

    private void ExpireTime() {

    }

    #endregion

    #region Enums

    public enum _MessageType {
        Mail,
        Gift
    }
    #endregion
}

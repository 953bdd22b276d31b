/// <summary>
/// Actions from a user info binding dialog: close, submit username and ID number, and privacy.
/// </summary>
public interface OnBindUserInfoActionListener
{
    public void onCloseClicked();
    public void onUserInfoComes(string username, string idnumber);
    public void onUserPrivacyClicked();
}

namespace Elvirix.Enums
{
    /// <summary>
    /// Commands of the member server; each is sent as its name (GetStringValue).
    /// </summary>
    public enum ElvirixCommand
    {
        Login,
        Logout,
        Register,
        ForgotPassword,
        UserNameLookup,
        MyCards,
        MyProfile,
        UpdateProfile,
        ChangePassword,
        ChangeCardPin,
        MyCardDetails,
        CardLastTransaction,
        CardStampTransaction,
        CardRewards
    }
}

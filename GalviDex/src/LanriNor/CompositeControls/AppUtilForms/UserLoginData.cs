/*
 * Carries the user id and the password typed into the logon dialog.
 */
namespace LanriNor.CompositeControls.AppUtilForms
{
    public class UserLoginData
    {
        public string UserId { get; set; }
        public string Password { get; set; }
    }
}

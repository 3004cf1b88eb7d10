using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// UserMessage: Message hooks for Login authentication
/// </summary>
public class UserMessage
{

    /// <summary>
    /// Constructs the object.
    /// </summary>
    public UserMessage()
    {
    }

    /// <summary>
    /// Method will be called when AxProtector starts.
    /// </summary>
    /// <param name="ignored">Message with information about how many licenses are available</param>
    public void StartupMessage(string ignored)
    {
        // Assigning to the parameter only changes the local copy. The caller's message is never
        // affected.
        ignored = "";
    }

    /// <summary>
    /// Method will be called when AxProtector authentication has been successful.
    /// <br>The method can provide a dictionary of additional access information. This information is 
    /// communication with AxProtector in other methods. An example would be a user login name
    /// which can be used for server validation.</br>
    /// <br>(Method is optional and can be absent)</br>
    /// </summary>
    /// <param name="axAccValues">Additional access information</param>
    public void SetAccessData(out Dictionary<string, object> axAccValues)
    {
        // Returning null means no additional access data is supplied.
        axAccValues = null;
    }

    /// <summary>
    /// Method that should provides an information that should be send to AxProtector server how
    /// the current authentication will be performed. This method will be called for each session
    /// authentication.
    /// <br>If this method is not defined on class the session authentication will be 
    /// samed as method SetAccessData.</br>
    /// <br>(Method is optional and can be absent)</br>
    /// </summary>
    /// <param name="axAccValues">Additional access information</param>
    public void QueryAccessData(Dictionary<string, object> axAccValues)
    {
    }

    /// <summary>
    /// Method will be called if an user authentication failed.
    /// </summary>
    /// <param name="AxProtectorErrorCode">Reason of authentication failed</param>
    /// <param name="Parameters">
    ///       Additional parameters to support authentication failed.<br />
    ///       Dictionary can contains<br />
    ///       key:"UserLicenseIsUsed", value:null<br />
    ///       No user license available<br />
    ///       key:"AxProtectorServerVersion", value:string<br />
    ///       Actual AxProtector Version that user requested<br />
    ///       key:"AxProtectorClientVersion", value:string<br />
    ///       Actual AxProtector Version that user use<br />
    ///       key:"AccessToRemoteDeniedData", value:AxSrvAccessData<br />
    ///       Actual AxSrvAccessData Values that are used on Server if there is no<br />
    ///       user access<br />
    /// </param>
    /// <returns>Must return a DialogResult type what to do next.</returns>
    public DialogResult ShowMessage(int AxProtectorErrorCode, Dictionary<string, object> Parameters)
    {
        // None is returned for every error code, whatever the parameters contain.
        return DialogResult.None;
    }
}

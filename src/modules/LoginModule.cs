using System.IO;
using UnityEngine;

/// <summary>
/// The account login: the saved account (a file under persistentDataPath: the name, then the
/// password when it was kept) and the login panel filled from it.
/// </summary>
public class LoginModule
{
    private static LoginModule instance;

    /// <summary>
    /// Whether the password is saved with the account.
    /// </summary>
    public bool havePwd = true;

    public bool AccountLogin { get; set; }

    private static string UserDataPath
    {
        get { return Path.Combine(Application.persistentDataPath, "UserData"); }
    }

    public static LoginModule Instance()
    {
        if (instance == null)
        {
            instance = new LoginModule();
        }
        return instance;
    }

    public void SaveUserData(bool savePwd)
    {
        SelfDAO self = DataModule.Instance().MySelfDAO;
        File.WriteAllLines(UserDataPath, savePwd ? new[] { self.UserName, self.Pwd } : new[] { self.UserName });
    }

    public bool LocalDataExist()
    {
        return File.Exists(UserDataPath);
    }

    /// <summary>
    /// Puts the saved name into AccountInput's label and the saved password (or nothing) into
    /// PasswordInput.
    /// </summary>
    public void SetLocalUserData()
    {
        string[] lines = File.ReadAllLines(UserDataPath);
        GameObject.Find("AccountInput").transform.GetChild(0).GetComponent<UILabel>().text = lines[0];
        GameObject.Find("PasswordInput").GetComponent<UIInput>().value = lines.Length > 1 ? lines[1] : string.Empty;
    }

    /// <summary>
    /// Forgets the saved account.
    /// </summary>
    public void LogOut()
    {
        File.Delete(UserDataPath);
    }
}

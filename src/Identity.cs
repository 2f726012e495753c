/*
 * Plain data for a user's social identity: network, platform, social ID, name, email and friend
 * IDs. The field initializer gives both constructors an empty friends list, while the
 * parameterless one leaves everything else at its default.
 */
using System.Collections.Generic;

public class Identity
{
    public SocialTypes SocialType;
    public PlatformTypes PlatformType;
    public string SocialID;
    public string Name;
    public string Email;
    public List<string> FriendsIDs = new List<string>();
 
    public Identity () { }
 
    public Identity (SocialTypes SocialType, PlatformTypes PlatformType, 
                               string SocialID, string Name, string Email)
    {
        this.SocialType = SocialType;
        this.PlatformType = PlatformType;
        this.SocialID = SocialID;
        this.Name = Name;
        this.Email = Email;        
    }
 
    public enum SocialTypes
    {
        Facebook,
        Twiter,
        Google,
        None
    }
 
    public enum PlatformTypes
    {
        OSXEditor,
        OSXPlayer,
        WindowsPlayer,
        OSXWebPlayer,
        OSXDashboardPlayer,
        WindowsWebPlayer,
        WindowsEditor,
        IPhonePlayer,
        XBOX360,
        PS3,
        Android,
        LinuxPlayer,
        FlashPlayer,
        WP8Player,
        PSP2,
        PS4,
        PSMPlayer,
        XboxOne,
        SamsungTVPlayer,
        Unknown
    }
}

/*
 * Wraps the Facebook SDK for login, profile fetch, feed sharing, app invites and logout, and
 * reports each outcome through its events. Init starts the SDK, and its callback authenticates
 * again on its own when a saved PlayerPrefs flag shows an earlier login and the network is
 * reachable. Authenticate either logs in and then requests the profile query, or requests the
 * query at once when a session already exists. The query callback stores id, name, email and
 * friend ids, sets the authenticated flag and saves the login flag. Authenticate, Share and Invite
 * first run the reachability check, which raises the connection event.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Facebook.MiniJSON;

namespace Zalmera
{
    public class SocialManager : MonoBehaviour
    {
        public delegate void ShareCallback();

        public event ShareCallback OnShareCallback;

        public delegate void InvitationCallback();

        public event InvitationCallback OnInvitationCallback;

        public delegate void AuthenticationSucceedCallback(bool isAuthenticated);

        public event AuthenticationSucceedCallback OnAuthenticationSucceedCallback;

        public delegate void ConnectionCallback(bool state);

        public event ConnectionCallback OnConnectionCallback;

        public delegate void LogoutCallback();

        public event LogoutCallback OnLogoutCallback;

        public delegate void AuthenticationStarts();

        public event AuthenticationStarts OnAuthenticationStarts;

        //singleton
        public static SocialManager Instance;

        /// <summary>
        /// Permission string passed to FB.Login when no session exists.
        /// </summary>
        public string FB_PERMISIONS;
        /// <summary>
        /// Graph API path requested after login; RequestedDataCallBack reads id, name, email and
        /// friends.data from its response.
        /// </summary>
        public string FB_QUERY;
        public string FB_SHARE_IMG_URL;

        /// <summary>
        /// Store links, one per platform; Share picks the one for the running platform and leaves
        /// the link empty on any other.
        /// </summary>
        public string PLAY_STORE_URL;
        public string APP_STORE_URL;
        public string WP_STORE_URL;

        //properties
        public bool IsAuthenticated
        {
            // Becomes true only after a profile response without error; Logout, a failed response
            // and an Init with no usable saved login set it false.
            get { return _isAuthenticated; }
        }

        public string PlayerID { get; set; }
        public string PlayerName { get; set; }
        public string PlayerEmail { get; set; }

        public List<string> PlayerFriendsIDS { get; set; }

        //private data
        private bool _isAuthenticated = false;

        //public methods
        public void Init()
        {
            FB.Init(InitCallback, OnHideUnity);
        }

        public void Authenticate()
        {
            // Only raises the connection event here; its return value is not used, so login is
            // attempted whether or not the network is reachable.
            CheckConnection();

            if (!FB.IsLoggedIn)
            {
                // InitLoginCallback requests the profile once login succeeds; the start event
                // fires right after the login call, before any result arrives.
                FB.Login(FB_PERMISIONS, InitLoginCallback);
                if (OnAuthenticationStarts != null)
                    OnAuthenticationStarts();
                return;
            }
            else
            {
                // A session is already open, so the profile is requested directly without a login
                // dialog.
                FB.API(FB_QUERY, Facebook.HttpMethod.GET, RequestedDataCallBack);
                if (OnAuthenticationStarts != null)
                    OnAuthenticationStarts();
            }
        }

        public void Share(string LinkName, string LinkCaption, string LinkDescription)
        {
            print(LinkName + " - " + LinkCaption + " - " + LinkDescription);
            CheckConnection();
            string storeUrl = string.Empty;

            if (Application.platform == RuntimePlatform.Android)
                storeUrl = PLAY_STORE_URL;
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
                storeUrl = APP_STORE_URL;
            else if (Application.platform == RuntimePlatform.WP8Player)
                storeUrl = WP_STORE_URL;

            try
            {
                // SDK errors reported in the response are only printed, and the share event fires
                // only when the response has no error; exceptions thrown by the call itself go to
                // the catch below.
                FB.Feed(linkCaption: LinkCaption, linkName: LinkName, link: storeUrl, linkDescription: LinkDescription, pictureURL: FB_SHARE_IMG_URL, callback: response =>
                     {
                         if (response.Error == null)
                         {
                             if (OnShareCallback != null)
                                 OnShareCallback();
                         }
                         else
                         {
                             print("### ERR: " + response.Error);
                         }
                     });
            }
            catch (Exception e)
            {
                print("### ERR: " + e.Message);
            }
        }

        public void Invite(string Message)
        {
            CheckConnection();
            try
            {
                // Same handling as Share: the invitation event fires only on a response without
                // error, otherwise the error is printed.
                Facebook.FacebookDelegate inviteCallbackDeleg = response =>
                {
                    if (response.Error == null)
                    {
                        if (OnInvitationCallback != null)
                            OnInvitationCallback();
                    }
                    else
                    {
                        print("### ERR: " + response.Error);
                    }
                };
                FB.AppRequest(message: Message, callback: inviteCallbackDeleg);
            }
            catch (Exception e)
            {
                print("### ERR: " + e.Message);
            }
        }

        public void Logout()
        {
            _isAuthenticated = false;
            // Zeroing the saved flag stops InitCallback from logging in on its own at the next
            // start.
            PlayerPrefs.SetInt("WAS_LOGGED_BEFORE", 0);
            FB.Logout();
            if (OnLogoutCallback != null)
                OnLogoutCallback();
        }

        //init
        void Awake()
        {
            // Each instance replaces the static reference when it wakes.
            Instance = this;
        }

        //private

        //connection test
        bool CheckConnection()
        {
            // Returns false and passes false to the event when the device reports no reachability;
            // otherwise passes true and returns true.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                if (OnConnectionCallback != null)
                    OnConnectionCallback(false);
                return false;
            }
            if (OnConnectionCallback != null)
                OnConnectionCallback(true);

            return true;
        }

        void InitCallback()
        {
            // Either saved key set to 1 counts as an earlier login, and authentication then starts
            // only if the network is reachable. Every other case, offline included, falls through
            // and leaves the manager unauthenticated.
            if (PlayerPrefs.HasKey("WAS_LOGGED_BEFORE") || PlayerPrefs.HasKey("wasLogged"))
            {
                if ((PlayerPrefs.GetInt("WAS_LOGGED_BEFORE") == 1) || (PlayerPrefs.GetInt("wasLogged") == 1))
                {
                    if (CheckConnection())
                    {
                        Authenticate();
                        return;
                    }
                }
            }
            _isAuthenticated = false;


        }


        private void OnHideUnity(bool isGameShown)
        {
        }

        void InitLoginCallback(FBResult result)
        {
            // An error or a closed dialog without a session ends the attempt here; the connection
            // check still runs so listeners learn the reachability state.
            if (result.Error != null)
            {
                print("Error Response:\n" + result.Error);
                CheckConnection();
            }
            else if (!FB.IsLoggedIn)
            {
                print("Login cancelled by Player");
                CheckConnection();
            }
            else
            {
                FB.API(FB_QUERY, Facebook.HttpMethod.GET, RequestedDataCallBack);
            }
        }

        void RequestedDataCallBack(FBResult result)
        {
            if (result.Error == null)
            {
                // Response text is parsed with MiniJSON; a key missing from it leaves that
                // property at its previous value.
                Dictionary<string, object> resultDict = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;

                if (resultDict.ContainsKey("id"))
                    PlayerID = resultDict["id"].ToString();

                if (resultDict.ContainsKey("name"))
                    PlayerName = resultDict["name"].ToString();

                if (resultDict.ContainsKey("email"))
                    PlayerEmail = resultDict["email"].ToString();

                // The friend list is rebuilt on each successful response and stays empty when
                // there is no friends key. Each friends.data entry must be an object holding a
                // string id, or the casts throw.
                PlayerFriendsIDS = new List<string>();
                object friendsH = null;
                if (resultDict.TryGetValue("friends", out friendsH))
                {
                    List<object> friendsList = (List<object>)(((Dictionary<string, object>)friendsH))["data"];

                    foreach (Dictionary<string, object> friend in friendsList)
                    {
                        Dictionary<string, string> dataDict = new Dictionary<string, string>();

                        PlayerFriendsIDS.Add((string)friend["id"]);
                    }
                }

                // Success marks the session and saves the flag that InitCallback checks at the
                // next start.
                _isAuthenticated = true;
                PlayerPrefs.SetInt("WAS_LOGGED_BEFORE", 1);
            }
            else
            {
                print("### ERR: " + result.Error);
                _isAuthenticated = false;
            }

            // Fires on success and on failure alike, passing the current flag.
            if (OnAuthenticationSucceedCallback != null)
                OnAuthenticationSucceedCallback(_isAuthenticated);
        }
    }
}

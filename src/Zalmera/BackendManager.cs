using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Zalmera
{
    /// <summary>
    /// Singleton client of the studio's server: each call posts a form in a coroutine and reports
    /// the parsed answer through its event; a failed request raises OnBackendCallback instead.
    /// </summary>
    public class BackendManager : MonoBehaviour
    {
        #region Events
        public delegate void CheckSocialIDCallback(bool state);
        public event CheckSocialIDCallback OnCheckSocialIDCallback;

        public delegate void LoadCallback(string serializedObj);
        public event LoadCallback OnLoadCallback;

        public delegate void RequestTopCallback(List<DataStorage.TopPlayer> list);
        public event RequestTopCallback OnRequestTopCallback;

        public delegate void RequestPositionCallback(int position, int score);
        public event RequestPositionCallback OnRequestPositionCallback;

        public delegate void BackendCallback(string msg);
        public event BackendCallback OnBackendCallback;
        #endregion

        public static BackendManager Instance;

        /// <summary>
        /// The address and secret InternetConnection uses.
        /// </summary>
        private const string URL = "http://games.studio.example/get-off-my-lawn/";

        void Awake()
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }

        #region Public Methods
        /// <summary>
        /// The server answers 1 when it holds a save for the id.
        /// </summary>
        public void CheckSocialID(string socialID)
        {
            StartCoroutine(Post(Form("check", "social_id", socialID), answer =>
            {
                if (OnCheckSocialIDCallback != null)
                    OnCheckSocialIDCallback(answer.Trim() == "1");
            }));
        }

        public void Load(string socialID)
        {
            StartCoroutine(Post(Form("load", "social_id", socialID), answer =>
            {
                if (OnLoadCallback != null)
                    OnLoadCallback(answer);
            }));
        }

        /// <summary>
        /// Nothing listens for the answer, so none is handed on; only a failure is reported.
        /// </summary>
        public void Save(string socialID, string name, string email, string save, int level, int score)
        {
            StartCoroutine(Post(Form("save", "social_id", socialID, "name", name, "email", email, "save", save,
                                     "level", level.ToString(), "score", score.ToString()), null));
        }

        /// <summary>
        /// One "name|score" line per player, best first.
        /// </summary>
        public void RequestTop(int level, int count)
        {
            StartCoroutine(Post(Form("top", "level", level.ToString(), "count", count.ToString()), answer =>
            {
                List<DataStorage.TopPlayer> list = new List<DataStorage.TopPlayer>();
                foreach (string line in answer.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] parts = line.Trim().Split('|');
                    list.Add(new DataStorage.TopPlayer(parts[0], int.Parse(parts[1]), null));
                }
                if (OnRequestTopCallback != null)
                    OnRequestTopCallback(list);
            }));
        }

        /// <summary>
        /// The answer is "position|score".
        /// </summary>
        public void RequestPosition(int level, int score)
        {
            StartCoroutine(Post(Form("position", "level", level.ToString(), "score", score.ToString()), answer =>
            {
                string[] parts = answer.Trim().Split('|');
                if (OnRequestPositionCallback != null)
                    OnRequestPositionCallback(int.Parse(parts[0]), int.Parse(parts[1]));
            }));
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// crypto and query first, then the name/value pairs given.
        /// </summary>
        private WWWForm Form(string query, params string[] fields)
        {
            WWWForm form = new WWWForm();
            form.AddField("crypto", GetOffMyLawn.Utils.MD5("SERVER_SECRET_PLACEHOLDER"));
            form.AddField("query", query);
            for (int i = 0; i < fields.Length; i += 2)
            {
                form.AddField(fields[i], fields[i + 1]);
            }
            return form;
        }

        private IEnumerator Post(WWWForm form, Action<string> onAnswer)
        {
            WWW www = new WWW(URL, form);
            yield return www;
            if (www.error != null)
            {
                if (OnBackendCallback != null)
                    OnBackendCallback(www.error);
            }
            else if (onAnswer != null)
            {
                onAnswer(www.text);
            }
        }
        #endregion
    }
}

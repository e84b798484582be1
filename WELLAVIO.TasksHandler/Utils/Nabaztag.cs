/*
 * Talks to a remote HTTP API for one device, identified by a serial and a token: it sends text to
 * be spoken, sends lists of audio stream URLs and reads the device's name. Each call builds a
 * query URL from ApiUrl or StreamApiUrl and passes it to GetResponse. GetResponse requests the URL
 * and reads one value from the XML reply through XmlParameters. MeansOk then turns the reply code
 * into success or failure.
 */
using System;
using System.Net;
using System.IO;

namespace WELLAVIO.TasksHandler.Utils
{
    public class Nabaztag
    {
        #region Private Fields
        private string m_Name = string.Empty;
        private string m_LastUrlSent = string.Empty;

        /// <summary>
        /// Holds the parsed XML of the latest reply; GetResponse replaces it when it makes a
        /// request and then queries it for the wanted value.
        /// </summary>
        private IXmlParametersReader m_ResponseReader = null;
        #endregion Private Fields

        #region Protected Fields
        /// <summary>
        /// Reply codes read from the message element, which MeansOk sorts into success or failure.
        /// API_UNREACHABLE comes from GetResponse itself when the HTTP status is not OK.
        /// </summary>
        protected const string API_UNREACHABLE = "API_UNREACHABLE";
        protected const string ABUSESENDING = "ABUSESENDING";
        protected const string NOGOODTOKENORSERIAL = "NOGOODTOKENORSERIAL";
        protected const string MESSAGESENT = "MESSAGESENT";
        protected const string MESSAGENOTSENT = "MESSAGENOTSENT";
        protected const string NABCASTSENT = "NABCASTSENT";
        protected const string NABCASTNOTSENT = "NABCASTNOTSENT";
        protected const string TTSSENT = "TTSSENT";
        protected const string TTSNOTSENT = "TTSNOTSENT";
        protected const string CHORSENT = "CHORSENT";
        protected const string CHORNOTSENT = "CHORNOTSENT";
        protected const string EARPOSITIONSENT = "EARPOSITIONSENT";
        protected const string EARPOSITIONNOTSENT = "EARPOSITIONNOTSENT";
        protected const string POSITIONEAR = "POSITIONEAR";
        protected const string WEBRADIOSENT = "WEBRADIOSENT";
        protected const string WEBRADIONOTSENT = "WEBRADIONOTSENT";
        protected const string NOCORRECTPARAMETERS = "NOCORRECTPARAMETERS";
        protected const string NOTV2RABBIT = "NOTV2RABBIT";
        protected const string LINKPREVIEW = "LINKPREVIEW";
        protected const string COMMANDSENT = "COMMANDSENT";

        protected string m_Serial;

        protected string m_Token;
        #endregion Protected Fields

        #region Constructors
        public Nabaztag(string serial, string token)
        {
            m_Serial = serial;
            m_Token = token;
        }
        #endregion Constructors

        #region Protected Properties
        /// <summary>
        /// Serial, token and AppId are inserted without escaping; AppId returns an empty string, so
        /// idapp is sent with no value.
        /// </summary>
        protected String ApiUrl
        {
            get
            {
                return String.Format("http://api.nabaztag.com/vl/FR/api.jsp?sn={0}&token={1}&idapp={2}", Serial, Token, AppId);
            }
        }

        /// <summary>
        /// Same query parameters as ApiUrl but on the stream endpoint, which SendAudio uses.
        /// </summary>
        protected String StreamApiUrl
        {
            get
            {
                return String.Format("http://api.nabaztag.com/vl/FR/api_stream.jsp?sn={0}&token={1}&idapp={2}", Serial, Token, AppId);
            }
        }

        public string Serial
        {
            get { return m_Serial; }
        }
        public string Token
        {
            get { return m_Token; }
        }

        protected String AppId
        {
            /*
             * 0 pour le local, 1 pour les webradios, 2 pour Sonos, et 2+le volume pour spécifier le volume pour les 5 dernières Webradios écoutées,
             * 3 pour les tags Mir:ror, 4 pour la planche RFId, 5 pour un autre apps (ne rien mettre), 9 pour les flux multiples (cas des pages Safari sur iPhone)
            */
            get { return "";}
        }
        #endregion Protected Properties

        #region Public Properties
        public String Name
        {
            get
            {
                // The name is fetched once and then cached. An empty or failed reply leaves the
                // cache empty, so the next read asks the API again.
                if (m_Name == String.Empty)
                {
                    // cmd : 10
                    String url = ApiUrl + "&action=10";

                    m_Name = GetResponse(url, "rabbitName/text()");
                    if (m_Name == API_UNREACHABLE)
                        m_Name = String.Empty;
                }

                return m_Name;
            }
        }
        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// The text is percent-encoded so spaces and accents survive in the query; for example, "a
        /// b" becomes a%20b. The result is true only when MeansOk accepts the reply message.
        /// </summary>
        public bool SendText(string text)
        {
            // &tts=nouvelle%20vidéo%20!

            String url = ApiUrl + "&tts=" + Uri.EscapeDataString(text);

            return MeansOk(GetResponse(url));
        }

        public bool SendAudio(params string[] streamUrls)
        {
            // No request is made for a null or empty list.
            if (streamUrls == null || streamUrls.Length == 0)
                return false;
           
            // Stream URLs are joined with '|' into one URL-encoded urlList parameter, for example
            // "a|b".
            String url = StreamApiUrl + "&urlList=" + Uri.EscapeDataString(String.Join("|", streamUrls));

            return MeansOk(GetResponse(url));
        }
        #endregion Public Methods

        #region Protected Methods
        /// <summary>
        /// Replies report their status in the message element, so both send methods read
        /// message/text().
        /// </summary>
        protected String GetResponse(String url)
        { 
            return GetResponse(url, "message/text()");
        }

        /// <summary>
        /// A request is made when no reply is held or the URL differs from m_LastUrlSent. A status
        /// other than OK gives API_UNREACHABLE, and a missing node gives an empty string, which
        /// MeansOk treats as failure. Exceptions from the request, such as a WebException when the
        /// connection fails, are not caught and reach the caller.
        /// </summary>
        protected String GetResponse(String url, XPathQuery xPath)
        {
            if (m_ResponseReader == null || url != m_LastUrlSent)
            {
                HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(url);
                HttpWebResponse resp = (HttpWebResponse)wr.GetResponse();

                if (resp.StatusCode != HttpStatusCode.OK)
                    return API_UNREACHABLE;

                Stream respStream = resp.GetResponseStream();
                m_ResponseReader = new XmlParameters(respStream);
                // The reply is read: closing it frees the connection for the next call.
                resp.Close();
            }

            return m_ResponseReader.Get(xPath, String.Empty);
        }

        /// <summary>
        /// Any reply outside the listed codes is false, including the NOTSENT codes,
        /// API_UNREACHABLE and an empty string; for example, TTSSENT gives true and TTSNOTSENT
        /// gives false.
        /// </summary>
        protected bool MeansOk(string response)
        {
            Boolean res = false;

            switch (response)
            {
                case MESSAGESENT:
                case NABCASTSENT:
                case TTSSENT:
                case CHORSENT:
                case EARPOSITIONSENT:
                case POSITIONEAR:
                case WEBRADIOSENT:
                case LINKPREVIEW:
                case COMMANDSENT:
                    res = true;
                    break;
            }

            return res;
        }
        #endregion Protected Methods
    }
}

/*
 * Client for a rabbit's HTTP API: each call builds a query URL from the serial, token and app id,
 * sends a GET request, parses the XML reply into an XmlParameters reader and reads one node from
 * it. SendText and SendAudio read the reply's message node and turn its status code into a bool
 * through MeansOk, while Name reads the rabbitName node and keeps the result. The parsed reply
 * stays in m_ResponseReader between calls.
 */
using System.Net;
using System.IO;

namespace WELLAVIO.Utils
{
    public class Nabaztag
    {
        /// <summary>
        /// Status codes read from the reply's message node; MeansOk lists the ones that count as
        /// success. API_UNREACHABLE is the value GetResponse itself returns on a non-OK status.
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
        private string m_Name = string.Empty;
        private string m_LastUrlSent = string.Empty;
        /// <summary>
        /// Parsed XML of the latest reply; GetResponse replaces it on each new request and reads
        /// nodes from it.
        /// </summary>
        private IXmlParametersReader m_ResponseReader;

        public Nabaztag(string serial, string token)
        {
            m_Serial = serial;
            m_Token = token;
        }

        /// <summary>
        /// Base URL for text commands, to which callers append their own parameters. AppId is
        /// empty, so idapp= is sent with no value.
        /// </summary>
        protected string ApiUrl
        {
            get
            {
                return string.Format("http://api.nabaztag.com/vl/FR/api.jsp?sn={0}&token={1}&idapp={2}", Serial, Token, AppId);
            }
        }

        /// <summary>
        /// Same parameters as ApiUrl but on the stream endpoint, used by SendAudio.
        /// </summary>
        protected string StreamApiUrl
        {
            get
            {
                return string.Format("http://api.nabaztag.com/vl/FR/api_stream.jsp?sn={0}&token={1}&idapp={2}", Serial, Token, AppId);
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

        protected string AppId
        {
            get { return ""; }
        }

        public string Name
        {
            get
            {
                // The name is fetched only once and then cached. An empty or failed reply leaves
                // it empty, so the next read asks again.
                if (m_Name == string.Empty)
                {
                    // The name comes back in a rabbitName node rather than in message, so the
                    // XPath is passed explicitly.
                    string url = ApiUrl + "&action=10";
                    m_Name = GetResponse(url, "rabbitName/text()");
                    if (m_Name == API_UNREACHABLE)
                        m_Name = string.Empty;
                }
                return m_Name;
            }
        }

        public bool SendText(string text)
        {
            // The text is URL-encoded, so characters such as '&' or '#' stay in the text.
            string url = ApiUrl + "&tts=" + System.Uri.EscapeDataString(text);
            return MeansOk(GetResponse(url));
        }

        /// <summary>
        /// With no URLs there is nothing to play, so false is returned without any request.
        /// </summary>
        public bool SendAudio(params string[] streamUrls)
        {
            if (streamUrls == null || streamUrls.Length == 0)
            {
                return false;
            }

            // Stream URLs are joined with '|' into a single URL-encoded urlList parameter.
            string url = StreamApiUrl + "&urlList=" + System.Uri.EscapeDataString(string.Join("|", streamUrls));
            // For streams a and b the parameter is urlList=a%7Cb, since EscapeDataString encodes
            // the '|'. The reply is judged the same way as for SendText.
            return MeansOk(GetResponse(url));
        }

        protected string GetResponse(string url)
        {
            return GetResponse(url, "message/text()");
        }

        /// <summary>
        /// A new request is sent unless a parsed reply exists and the URL equals m_LastUrlSent;
        /// otherwise nodes are read from the stored reply.
        /// </summary>
        protected string GetResponse(string url, XPathQuery xPath)
        {
            if (m_ResponseReader == null || url != m_LastUrlSent)
            {
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url);
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                // On a non-OK status the previous reader is left in place and the marker
                // API_UNREACHABLE is returned instead of a node value.
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    return API_UNREACHABLE;
                }
                Stream receiveStream = response.GetResponseStream();

                m_ResponseReader = new XmlParameters(receiveStream);
                // The reply is read: closing it frees the connection for the next call.
                response.Close();
            }

            // A missing node yields the empty string, which MeansOk treats as failure.
            return m_ResponseReader.Get<string>(xPath, string.Empty);
        }

        /// <summary>
        /// Any code not listed gives false, including the *NOTSENT codes, API_UNREACHABLE and the
        /// empty string; for example TTSSENT gives true and TTSNOTSENT gives false.
        /// </summary>
        protected bool MeansOk(string response)
        {
            bool outp = false;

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
                    outp = true;
                    break;
            }

            return outp;
        }
    }
}

/*
 * Sends ranking requests by HTTP POST to a CGI script next to the hosting application and turns
 * the XML reply into ranked score rows. PostScore and GetScore both use one WebClient, and a
 * single completion handler parses every reply the same way. A reply with exactly one result
 * element reading OK becomes a list of RankingData raised through RankingReceive. Cancellations,
 * transport errors, other result codes and parse failures are raised through RankingError as text.
 */
using System;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using System.Globalization;
using System.Collections.Generic;
using System.Windows;
using GameHelper;

namespace GameHelper
{
    public class RankingErrorEventArgs : EventArgs
    {
        public string Error;
    }

    public class RankingReceiveEventArgs : EventArgs
    {
        /// <summary>
        /// Rows in the order the ranking elements appear in the reply, numbered from 1.
        /// </summary>
        public List<RankingData> data;
    }

    public class RankingData
    {
        private int rank;
        private string score;
        private string name;
        public string date;
        public string host;
        public int Rank
        {
            get { return rank; }
            set { rank = value; }
        }
        public string Score
        {
            get { return score; }
            set { score = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }

    public class Result
    {
        public string resultcode;
    }

    public class Ranking
    {
        /// <summary>
        /// Made into a relative Uri on each request and resolved against the client's BaseAddress,
        /// so a new CgiName affects only later calls.
        /// </summary>
        private string cginame = "ranking.cgi";

        private bool IsPosting = false;

        private WebClient client = new WebClient();

        public Ranking()
        {
            // Relative request URIs resolve against the absolute address the application was
            // loaded from.
            client.BaseAddress = Application.Current.Host.Source.AbsoluteUri;
            // Subscribed once, so every completed upload from PostScore or GetScore goes to the
            // same handler.
            client.UploadStringCompleted += client_UploadStringCompleted;
        }

        public string CgiName
        {
            get { return cginame; }
            set { cginame = value; }
        }

        public delegate void RankingErrorHandler(object sender, RankingErrorEventArgs e);
        public RankingErrorHandler RankingError;

        public delegate void RankingReceiveHandler(object sender, RankingReceiveEventArgs e);
        public RankingReceiveHandler RankingReceive;

        public void PostScore(string name, string score)
        {
            // Name and score are percent-encoded so that an ampersand or equals sign in them
            // cannot split the form body; a null becomes an empty field.
            string post_data = string.Format("name={0}&score={1}&mode=regist" + "&hoge=RANKING_KEY_PLACEHOLDER", Uri.EscapeDataString(name ?? string.Empty), Uri.EscapeDataString(score ?? string.Empty));
            client.UploadStringAsync(new Uri(cginame, UriKind.Relative), "POST", post_data);
        }

        public void GetScore()
        {
            // A fetch sends only this field, without mode=regist.
            string post_data = string.Format("hoge=RANKING_KEY_PLACEHOLDER");
            client.UploadStringAsync(new Uri(cginame, UriKind.Relative), "POST", post_data);
        }

        public void Cancel()
        {
            client.CancelAsync();
        }

        private void client_UploadStringCompleted(object sender, UploadStringCompletedEventArgs e)
        {
            // The cancelled and error checks come first because reading e.Result on a failed or
            // cancelled operation throws.
            IsPosting = false;
            if (e.Cancelled)
            {
                this.OnError("canceled");
                return;
            }

            if (e.Error != null)
            {
                this.OnError(e.Error.ToString());
                return;
            }

            try
            {
                // A malformed or non-XML reply throws here and goes to the catch below.
                XDocument document = XDocument.Parse(e.Result);
                var resultResponse = from result_response in document.Descendants("result")
                                   select new Result
                                   {
                                       resultcode = result_response.Value,
                                   };

                List<Result> result = resultResponse.ToList();

                int temprank = 1;

                // With no result element, result[0] in the next test throws and the catch reports
                // it.
                if (result.Count() == 1 && result[0].resultcode == "OK")
                {
                    var rankingResponse = from ranking_response in document.Descendants("ranking")
                                      select new RankingData
                                      {
                                          // The query is lazy, so temprank moves on as ToList
                                          // enumerates: the elements get ranks 1, 2, 3 in document
                                          // order.
                                          Rank = temprank++,
                                          date = (string)ranking_response.Attribute("date"),
                                          Name = (string)ranking_response.Attribute("name"),
                                          Score = uint.Parse((string)ranking_response.Attribute("score")).ToString("N0", CultureInfo.InvariantCulture),
                                          host = (string)ranking_response.Attribute("host"),
                                      };
                    // All the parsing happens here. For example, score "1234567" becomes
                    // "1,234,567", while a missing, negative or non-numeric score makes uint.Parse
                    // throw into the catch.
                    var resultList = rankingResponse.ToList();
                    this.OnReceive(resultList);
                }
                else if (result[0].resultcode != "OK")
                {
                    this.OnError(result[0].resultcode);
                }
                else
                {
                    // Reached when there are several result elements and the first reads OK:
                    // receivers get an empty list.
                    var resultList = new List<RankingData>();
                    this.OnReceive(resultList);
                }
            }
            catch (Exception exception)
            {
                this.OnError(exception.ToString());
            }
        } // client_UploadStringCompleted

        /// <summary>
        /// RankingError is a plain delegate field, so the null check skips raising when nothing is
        /// assigned.
        /// </summary>
        protected void OnError(string error)
        {
            if (RankingError != null)
            {
                RankingError(this, new RankingErrorEventArgs { Error = error });
            }
        }

        protected void OnReceive(List<RankingData> rankingdata)
        {
            if (RankingReceive != null)
            {
                RankingReceive(this, new RankingReceiveEventArgs { data = rankingdata });
            }
        }
    }
}

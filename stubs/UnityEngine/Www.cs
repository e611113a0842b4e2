// Stand-in for the Unity engine: WWW makes a real HTTP GET; a coroutine that yields it waits
// until it is done.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient();
        private readonly Task _request;
        private string _text = "";
        private string _error;

        public WWW(string url)
        {
            _request = Get(url);
        }

        public bool isDone
        {
            get { return _request.IsCompleted; }
        }

        public string text
        {
            get { return isDone ? _text : ""; }
        }

        public string error
        {
            get { return isDone ? _error : null; }
        }

        private async Task Get(string url)
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false))
                {
                    _text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                        _error = "HTTP " + (int)response.StatusCode;
                }
            }
            catch (Exception e)
            {
                _error = e.Message;
            }
        }
    }
}

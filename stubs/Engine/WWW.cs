// Stand-in for Unity's WWW: a real HTTP GET, started at once. It honours the standard http_proxy
// setting, which is how a run points the campaign server's address at this machine.
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        HttpClient client;
        Task task;
        string body = string.Empty;
        string failure;

        public WWW(string url)
        {
            HttpClientHandler handler = new HttpClientHandler();
            string proxy = Environment.GetEnvironmentVariable("http_proxy");
            handler.UseProxy = !string.IsNullOrEmpty(proxy);
            if (handler.UseProxy)
                handler.Proxy = new WebProxy(proxy);
            client = new HttpClient(handler);
            task = Fetch(url);
        }

        async Task Fetch(string url)
        {
            try
            {
                HttpResponseMessage response = await client.GetAsync(url);
                body = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                    failure = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
        }

        // a request to this machine answers within a frame; one still running after that is not done
        bool Finished()
        {
            task.Wait(100);
            return task.IsCompleted;
        }

        public bool isDone { get { return Finished(); } }

        public string error { get { return Finished() ? failure : null; } }

        public string text { get { return Finished() ? body : string.Empty; } }

        public void Dispose()
        {
            client.Dispose();
        }
    }
}

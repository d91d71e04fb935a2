/*
 * HTTP module that checks each request at BeginRequest. For a multipart POST, it obtains the
 * underlying HttpWorkerRequest and passes it, together with the context, to
 * FileUploadOperation.Process. Other requests, or those where no worker request can be found, pass
 * through untouched.
 */
using System;
using System.Web;

namespace TELLAVEL.Turbo
{
    public class FileUploadHttpModule : IHttpModule
    {
        public void Dispose()
        {
        }

        public void Init(HttpApplication context)
        {
            // BeginRequest is raised at the start of each request in the pipeline.
            context.BeginRequest += new EventHandler(context_BeginRequest);
        }

        private void context_BeginRequest(object sender, EventArgs e)
        {
            HttpApplication app = (HttpApplication)sender;
            HttpContext context = app.Context;
            HttpRequest request = context.Request;

            if (IsFileUploadRequest(request))
            {
                HttpWorkerRequest wr = GetWorkerRequest(context);
                // Without a worker request, no upload processing happens.
                if (wr != null)
                {
                    FileUploadOperation fuo = new FileUploadOperation(context, wr);
                    fuo.Process();
                }
            }
        }

        private bool IsFileUploadRequest(HttpRequest request)
        {
            // Requires the method to be exactly "POST" and the content type to contain
            // "multipart/form-data".
            return
                request.RequestType.Equals("POST") &&
                request.ContentType.Contains("multipart/form-data");
        }

        private HttpWorkerRequest GetWorkerRequest(HttpContext context)
        {
            try
            {
                // Asks the current HttpContext, as an IServiceProvider, for the worker request.
                // Any exception moves on to the reflection path.
                return (HttpWorkerRequest)((IServiceProvider)HttpContext.Current).GetService(typeof(HttpWorkerRequest));
            }
            catch
            {
                // The fallback reads a public or non-public WorkerRequest property by reflection,
                // and returns null when that property does not exist.
                System.Reflection.PropertyInfo infoWorkerRequest = context.GetType().GetProperty("WorkerRequest", 
                    System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                if (infoWorkerRequest != null)
                {
                    return (HttpWorkerRequest)infoWorkerRequest.GetValue(context, null);
                }
                return null;
            }
        }
    }
}

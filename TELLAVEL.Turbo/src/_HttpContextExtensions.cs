/*
 * Keeps file-upload state in HttpContext.Items under two fixed keys: a list of UploadedFile
 * objects and the current FileUploadOperation. Items lives only for one request, so this state is
 * per request. get_Files and AddFile both create the list on first use. get_Files returns an array
 * copy, so adding to the result does not change the stored list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace TELLAVEL.Turbo
{
    public static class _HttpContextExtensions
    {
        internal const string RequestItemFilesKey = "TELLAVEL.Turbo.FileUpload.Files";
        internal const string RequestItemOperKey = "TELLAVEL.Turbo.FileUpload.Operation";

        public static UploadedFile[] get_Files(this HttpContext context)
        {
            if (context.Items[RequestItemFilesKey] == null)
                context.Items[RequestItemFilesKey] = new List<UploadedFile>();
            return ((List<UploadedFile>)context.Items[RequestItemFilesKey]).ToArray();
        }

        public static FileUploadOperation get_Operation(this HttpContext context)
        {
            // Returns null when no operation has been set, or when the key holds an object of
            // another type.
            return context.Items[RequestItemOperKey] as FileUploadOperation;
        }

        internal static void AddFile(this HttpContext context, UploadedFile file)
        {
            if (context.Items[RequestItemFilesKey] == null)
                context.Items[RequestItemFilesKey] = new List<UploadedFile>();

            ((List<UploadedFile>)context.Items[RequestItemFilesKey]).Add(file);
        }

        internal static void SetOperation(this HttpContext context, FileUploadOperation operation)
        {
            context.Items[RequestItemOperKey] = operation;
        }
    }

}

using System.Web.UI;

// The images that controls name through ClientScript.GetWebResourceUrl.
[assembly: WebResource("TELLAVEL.Turbo.Res.Img.ComboBoxDownButton.png", "image/png")]

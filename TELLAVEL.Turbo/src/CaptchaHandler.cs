/*
 * Serves a captcha image over HTTP. It reads a settings key from the "s" query value and gets the
 * text to draw from CaptchaManager.GetNewKey, passing the client's IP address, the key length and
 * the character ranges. It then picks the largest font size at which the whole text fits the image
 * and draws each character separately at a random angle. The image is written to the response as a
 * GIF, and the response is then ended.
 */
using System.Web;
using TELLAVEL.Turbo.Controls;
using System.Drawing;
using System.Net;

namespace TELLAVEL.Turbo
{
    public class CaptchaHandler : IHttpHandler
    {
        public bool IsReusable
        {
            // Returning false means ASP.NET creates a fresh handler instance for each request
            // instead of pooling this one.
            get { return false; }
        }

        public void ProcessRequest(HttpContext context)
        {
            string key = context.Request.QueryString["s"];

            CaptchaSettings settings = CaptchaManager.GetSettingsByKey(key);
            // IPAddress.Parse throws a FormatException if UserHostAddress is not a valid IP
            // address.
            string data = CaptchaManager.GetNewKey(IPAddress.Parse(context.Request.UserHostAddress), settings.KeyLength, settings.CharRanges);

            context.Response.ContentType = "image/gif";
            using (Bitmap image = new Bitmap(settings.ImageSize.Width, settings.ImageSize.Height))
            {
                using (Graphics gfx = Graphics.FromImage(image))
                {
                    Brush White = new SolidBrush(Color.White);
                    Brush Black = new SolidBrush(Color.Black);

                    gfx.FillRectangle(White, new Rectangle(new Point(0, 0), settings.ImageSize));
                    int size = 10;
                    // Tries point sizes from 60 down to 1 and keeps the first at which the
                    // measured text is narrower than width-10 and shorter than height-10. For a
                    // 200x50 image, the text must measure under 190x40. If no size fits, size
                    // keeps its starting value of 10.
                    for (int i = 60; i > 0; i--)
                    {
                        SizeF textSize;
                        using (Font font = new Font("Times New Roman", i))
                            textSize = gfx.MeasureString(data, font);
                        if (textSize.Width < settings.ImageSize.Width - 10)
                        {
                            if (textSize.Height < settings.ImageSize.Height - 10)
                            {
                                size = i;
                                break;
                            }
                        }
                    }

                    // Drawing starts 5 pixels from the left, on the vertical centre line of the
                    // image.
                    int x = 5;
                    int y = settings.ImageSize.Height / 2;

                    Font f = new Font("Times New Roman", size);
                    foreach (var c in data)
                    {
                        SizeF textSize = gfx.MeasureString(c.ToString(), f);
                        // The transform is reset for each character so that translations and
                        // rotations don't add up across characters.
                        gfx.ResetTransform();
                        gfx.TranslateTransform(x, y);
                        // Random.Next(-50, 50) returns an angle from -50 up to 49 degrees.
                        gfx.RotateTransform(CaptchaManager._rnd.Next(-50, 50));
                        gfx.DrawString(c.ToString(), f, Black, new PointF(-textSize.Width / 2, -textSize.Height / 2));
                        // The pen moves only half a character width, so neighbouring rotated
                        // glyphs overlap.
                        x += (int)textSize.Width / 2;
                    }
                    f.Dispose();
                    White.Dispose();
                    Black.Dispose();
                }

                // The image is saved after the Graphics object is disposed, so all drawing is done
                // before encoding.
                image.Save(context.Response.OutputStream, System.Drawing.Imaging.ImageFormat.Gif);
            }
            context.Response.End();
        }
    }
}

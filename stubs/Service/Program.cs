// Stand-in for the app's web service: themes, rendered text images, photo upload and the static ad,
// on the paths named by the app's own strings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using com.ixbetia.caligrafer.@global.stl;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Hosting;
using SkiaSharp;

public static class ServiceHost
{
    public const string UploadFolder = "uploads";
    public static readonly string WorkPath = Path.Combine(Path.GetTempPath(), "caligrafer-service");
    static readonly JsonSerializerOptions Json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    static readonly Regex SafeName = new Regex("^[A-Za-z0-9_][A-Za-z0-9_.]*$");

    public static void Main(string[] args)
    {
        WebApplication app = args.Length > 0 ? Start(args[0]) : Start();
        app.WaitForShutdown();
    }

    // Starts the service on url and returns it running; StopAsync or DisposeAsync ends it.
    public static WebApplication Start(string url = "http://127.0.0.1:80")
    {
        Dictionary<string, string> s = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "strings.xml"))
            .Root.Elements("string").ToDictionary(e => (string)e.Attribute("name"), e => e.Value);
        string images = Folder("images"), uploads = Folder(UploadFolder), statics = Folder("static");
        MakePlaceholder(Path.Combine(statics, "blank.png"));

        WebApplicationBuilder builder = WebApplication.CreateBuilder();
        builder.WebHost.UseUrls(url);
        WebApplication app = builder.Build();
        Serve(app, images, s["uri_images"]);
        Serve(app, uploads, UploadFolder);
        Serve(app, statics, s["static_images_path"]);
        string api = "/" + s["service_path"] + "/";

        app.MapGet(api + s["uri_get_themes"], () =>
        {
            Dictionary<string, string[]> list = JsonSerializer.Deserialize<Dictionary<string, string[]>>(
                File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "themes.json")),
                new JsonSerializerOptions { ReadCommentHandling = JsonCommentHandling.Skip });
            string[] installed = SKFontManager.Default.GetFontFamilies();
            var themes = new { @new = list["new"].Intersect(installed), all = list["all"].Intersect(installed) };
            return Results.Json(new Dictionary<string, string> { [s["result"]] = JsonSerializer.Serialize(themes, Json) }, Json);
        });

        app.MapGet(api + s["uri_get_images"], (HttpRequest req) =>
        {
            string text = ((string)req.Query["AccessToken"] ?? "").Trim();
            if (!Valid(req.Query["appstring"]) || text.Length == 0)
            {
                return Results.StatusCode(403);
            }
            int count = Math.Clamp(Number(req.Query["WordCount"], 20), 1, 100);
            int width = Math.Clamp(Number(req.Query["Width"], 1080) / Math.Max(1, Number(req.Query["Cols"], 3)), 16, 2048);
            SKBitmap photo = null;
            string trans = req.Query["TransGUID"];
            if (!string.IsNullOrEmpty(trans))
            {
                string name = trans.Substring(trans.LastIndexOf('/') + 1);
                string path = Path.Combine(uploads, name);
                if (!SafeName.IsMatch(name) || !File.Exists(path) || (photo = SKBitmap.Decode(path)) == null)
                {
                    return Results.NotFound();
                }
            }
            // Typefaces are shared by fontconfig's cache, so this one is not disposed here.
            SKTypeface face = SKTypeface.FromFamilyName(req.Query["InternalClientKey"]);
            using (photo)
            {
                string id = Guid.NewGuid().ToString("N").Substring(0, 12);
                List<string> names = new List<string>();
                for (int i = 0; i < count; i++)
                {
                    string name = id + "_" + (i + 1) + "_thumb.png";
                    File.WriteAllBytes(Path.Combine(images, name), Render(text, face, photo, width, 360f * i / count));
                    names.Add(name);
                }
                return Results.Json(JsonSerializer.Serialize(names, Json), Json);
            }
        });

        app.MapPost(api + s["uri_upload_image"], async (HttpRequest req) =>
        {
            if (!req.HasFormContentType)
            {
                return Results.BadRequest("multipart/form-data expected");
            }
            IFormCollection form = await req.ReadFormAsync();
            if (form.Files.Count == 0)
            {
                return Results.BadRequest("no file");
            }
            MemoryStream data = new MemoryStream();
            await form.Files[0].CopyToAsync(data);
            data.Position = 0;
            string ext;
            using (SKCodec codec = SKCodec.Create(data))
            {
                if (codec == null)
                {
                    return Results.BadRequest("not an image");
                }
                ext = "." + codec.EncodedFormat.ToString().ToLowerInvariant();
            }
            string name = Guid.NewGuid().ToString("N").Substring(0, 12) + ext;
            await File.WriteAllBytesAsync(Path.Combine(uploads, name), data.ToArray());
            return Results.Text(s["uri_base"] + UploadFolder + "/" + name);
        });

        app.MapGet("/" + s["static_images_path"] + "/" + s["adv_img_exit"] + "/{token}", (string token) =>
        {
            // Routing leaves %2F escaped in a path segment; the rest is unescaped already.
            if (!Valid(Uri.UnescapeDataString(token)))
            {
                return Results.StatusCode(403);
            }
            string[] names = Directory.GetFiles(statics).Select(Path.GetFileName).Where(n => SafeName.IsMatch(n)).OrderBy(n => n).ToArray();
            return Results.Json(new { posturl = JsonSerializer.Serialize(names, Json) }, Json);
        });

        app.StartAsync().GetAwaiter().GetResult();
        return app;
    }

    static string Folder(string name)
    {
        return Directory.CreateDirectory(Path.Combine(WorkPath, name)).FullName;
    }

    static void Serve(WebApplication app, string folder, string path)
    {
        app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(folder), RequestPath = "/" + path });
    }

    static int Number(string value, int fallback)
    {
        return int.TryParse(value, out int n) ? n : fallback;
    }

    // The app's own check: a good, fresh token. Any exception is a refusal.
    static bool Valid(string token)
    {
        try
        {
            return !string.IsNullOrEmpty(token) && new ST(token).ST2();
        }
        catch (Exception)
        {
            return false;
        }
    }

    static void MakePlaceholder(string path)
    {
        if (File.Exists(path))
        {
            return;
        }
        string part = path + Guid.NewGuid().ToString("N");
        using (SKBitmap blank = new SKBitmap(320, 50))
        using (FileStream file = File.Create(part))
        {
            blank.Erase(SKColors.WhiteSmoke);
            blank.Encode(file, SKEncodedImageFormat.Png, 100);
        }
        File.Move(part, path, true);
    }

    // The text, word-wrapped and as large as fits, centred on the photo (scaled to width) or on white.
    static byte[] Render(string text, SKTypeface face, SKBitmap photo, int width, float hue)
    {
        int height = photo == null ? width : Math.Max(1, (int)((long)width * photo.Height / photo.Width));
        using (SKSurface surface = SKSurface.Create(new SKImageInfo(width, height)))
        using (SKFont font = new SKFont(face, height / 3f))
        using (SKPaint paint = new SKPaint { IsAntialias = true })
        {
            SKCanvas canvas = surface.Canvas;
            if (photo == null)
            {
                canvas.Clear(SKColors.White);
            }
            else
            {
                using (SKImage image = SKImage.FromBitmap(photo))
                {
                    canvas.DrawImage(image, new SKRect(0, 0, width, height), new SKSamplingOptions(SKFilterMode.Linear));
                }
            }
            float margin = Math.Min(width, height) / 12f, maxW = width - 2 * margin, maxH = height - 2 * margin;
            string[] words = text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            List<string> lines;
            while (true)
            {
                lines = Wrap(words, font, maxW);
                if (font.Size < 6 || (lines.Count * font.Spacing <= maxH && lines.All(l => font.MeasureText(l) <= maxW)))
                {
                    break;
                }
                font.Size *= 0.9f;
            }
            float y = (height - lines.Count * font.Spacing) / 2 - font.Metrics.Ascent;
            foreach (string line in lines)
            {
                if (photo != null)
                {
                    paint.Style = SKPaintStyle.Stroke;
                    paint.StrokeWidth = Math.Max(1, font.Size / 10);
                    paint.Color = SKColors.Black;
                    canvas.DrawText(line, width / 2f, y, SKTextAlign.Center, font, paint);
                }
                paint.Style = SKPaintStyle.Fill;
                paint.Color = SKColor.FromHsv(hue, 85, photo == null ? 70 : 100);
                canvas.DrawText(line, width / 2f, y, SKTextAlign.Center, font, paint);
                y += font.Spacing;
            }
            using (SKImage shot = surface.Snapshot())
            using (SKData png = shot.Encode(SKEncodedImageFormat.Png, 100))
            {
                return png.ToArray();
            }
        }
    }

    static List<string> Wrap(string[] words, SKFont font, float maxW)
    {
        List<string> lines = new List<string>();
        string line = "";
        foreach (string word in words)
        {
            string longer = line.Length == 0 ? word : line + " " + word;
            if (line.Length > 0 && font.MeasureText(longer) > maxW)
            {
                lines.Add(line);
                line = word;
            }
            else
            {
                line = longer;
            }
        }
        lines.Add(line);
        return lines;
    }
}

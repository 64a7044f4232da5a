/*
 * Runs a local HttpListener that serves files from the downloads folder in the test output. The
 * two download URLs point at it through config.json, and the test checks that one install succeeds
 * and one fails without leaving anything behind.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Avalonia.Headless.XUnit;
using static EllieHub.Tests.TestApp;

namespace EllieHub.Tests;

public class DependencyTests
{
    [AvaloniaFact]
    public async Task InstallDownloadsAnExecutableOrLeavesNothingWhenTheServerFails()
    {
        // The port comes from binding to port 0, so the test does not depend on a fixed port.
        var port = FreePort();
        using var server = new HttpListener();
        server.Prefixes.Add($"http://127.0.0.1:{port}/");
        server.Start();
        _ = Task.Run(async () =>
        {
            while (server.IsListening)
            {
                var context = await server.GetContextAsync();
                var file = Path.Combine(AppContext.BaseDirectory, "downloads", context.Request.Url!.AbsolutePath.Trim('/'));

                // Unknown names get a 404, which makes GetByteArrayAsync throw and drives the
                // install's failure path.
                if (File.Exists(file))
                    await context.Response.OutputStream.WriteAsync(await File.ReadAllBytesAsync(file));
                else
                    context.Response.StatusCode = 404;

                context.Response.Close();
            }
        });

        var folder = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(folder, "config.json"),
            $$"""{"FfmpegUrl":"http://127.0.0.1:{{port}}/ffmpeg","YtdlpUrl":"http://127.0.0.1:{{port}}/missing"}""");
        var ffmpeg = Start(folder).Dependencies[0];
        var ytdlp = Start(folder).Dependencies[1];
        Assert.Equal(("Install", true), (ffmpeg.ButtonText, ffmpeg.IsEnabled));

        await ffmpeg.RaiseClick();
        await ytdlp.RaiseClick();

        Assert.Equal(("Installed", false), (ffmpeg.ButtonText, ffmpeg.IsEnabled));
        // Running the downloaded file checks that it was written whole and made executable.
        var run = Process.Start(new ProcessStartInfo(Path.Combine(folder, "deps", "ffmpeg")) { RedirectStandardOutput = true })!;
        Assert.StartsWith("ffmpeg", await run.StandardOutput.ReadToEndAsync());
        // A new start finds the file in deps and shows Installed.
        Assert.Equal("Installed", Start(folder).Dependencies[0].ButtonText);
        Assert.Equal(("Install", true), (ytdlp.ButtonText, ytdlp.IsEnabled));
        // The failed install deletes the file and re-enables the button.
        Assert.False(File.Exists(Path.Combine(folder, "deps", "yt-dlp")));
    }

    private static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // The listener is stopped right away, so the HttpListener can take the port.
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}

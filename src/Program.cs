using Avalonia;
using Avalonia.ReactiveUI;

namespace EllieHub;

internal static class Program
{
    /// <summary>
    /// Starts the app with the desktop lifetime.
    /// </summary>
    [STAThread]
    public static void Main(string[] args)
        => BuildAvaloniaApp().StartWithClassicDesktopLifetime(args);

    /// <summary>
    /// Configures the app for the desktop; also used by the designer.
    /// </summary>
    public static AppBuilder BuildAvaloniaApp()
        => AppBuilder.Configure<App>().UsePlatformDetect().UseReactiveUI();
}

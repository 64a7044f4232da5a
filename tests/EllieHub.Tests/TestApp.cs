using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.ReactiveUI;
using EllieHub.ViewModels.Controls;
using EllieHub.Views.Controls;

[assembly: AvaloniaTestApplication(typeof(EllieHub.Tests.TestApp))]

namespace EllieHub.Tests;

/// <summary>
/// Runs the tests on the real App, headless.
/// </summary>
public static class TestApp
{
    /// <summary>
    /// Configures the real App for headless tests.
    /// </summary>
    public static AppBuilder BuildAvaloniaApp()
        => AppBuilder.Configure<App>().UseReactiveUI().UseHeadless(new AvaloniaHeadlessPlatformOptions());

    /// <summary>
    /// Creates the main window as the app does, with its settings in <paramref name="folder"/>.
    /// </summary>
    public static Window CreateMainWindow(string folder)
        => ((App)Application.Current!).CreateMainWindow(Path.Combine(folder, "config.json"));

    /// <summary>
    /// Starts the settings screen from the settings in <paramref name="folder"/>, as a start of the app does.
    /// </summary>
    public static ConfigViewModel Start(string folder)
        => ((ConfigView)CreateMainWindow(folder).Content!).ViewModel!;
}

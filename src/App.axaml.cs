/*
 * Starts the desktop app. Under the classic desktop lifetime it builds the main window from a
 * config.json in the user's roaming application-data folder. CreateMainWindow loads the AppConfig,
 * puts the settings screen in the window and hooks Closing, so that a user's close only hides the
 * window while MinimizeToTray is on. The two private handlers show that same window again or shut
 * the lifetime down. Tests call CreateMainWindow directly with a temporary folder.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using EllieHub.Models;
using EllieHub.ViewModels.Controls;
using EllieHub.Views.Controls;

namespace EllieHub;

public partial class App : Application
{
    /// <inheritdoc />
    public override void Initialize()
        => AvaloniaXamlLoader.Load(this);

    /// <inheritdoc />
    public override void OnFrameworkInitializationCompleted()
    {
        // Under any other lifetime, no main window is made here.
        if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
        {
            // The EllieHub folder need not exist yet, because AppConfig.Load creates it when it
            // creates the default bots, backups and logs folders under it.
            var appData = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify),
                "EllieHub");
            desktop.MainWindow = CreateMainWindow(Path.Combine(appData, "config.json"));
        }

        base.OnFrameworkInitializationCompleted();
    }

    /// <summary>
    /// Creates the main window with the settings screen, whose settings are kept in <paramref name="configPath"/>.
    /// </summary>
    public Window CreateMainWindow(string configPath)
    {
        var config = AppConfig.Load(configPath);
        var window = new Window { Title = "EllieHub", Icon = (WindowIcon?)this.FindResource("EllieHubIcon") };
        // The view-model's constructor applies the saved theme to the whole application, so
        // building a window also sets the app's theme.
        window.Content = new ConfigView { ViewModel = new ConfigViewModel(config, window) };

        // With minimize to tray on, closing hides the window; the tray icon brings it back or quits.
        window.Closing += (_, eventArgs) =>
        {
            // The config is read at close time, and the view-model changes this same object, so a
            // toggle takes effect at once. Only a user's close is cancelled; other close reasons,
            // such as shutdown, still close the window.
            if (config.MinimizeToTray && eventArgs.CloseReason is WindowCloseReason.WindowClosing)
            {
                eventArgs.Cancel = true;
                window.Hide();
            }
        };

        return window;
    }

    /// <summary>
    /// Show works here because Hide keeps the window alive.
    /// </summary>
    private void ShowMainWindow(object? sender, EventArgs eventArgs)
        => (ApplicationLifetime as IClassicDesktopStyleApplicationLifetime)?.MainWindow?.Show();

    private void Quit(object? sender, EventArgs eventArgs)
        => (ApplicationLifetime as IClassicDesktopStyleApplicationLifetime)?.Shutdown();
}

using Avalonia;
using Avalonia.Controls;
using Avalonia.Styling;
using EllieHub.Models;
using EllieHub.ViewModels.Windows;
using EllieHub.Views.Windows;
using ReactiveUI;

namespace EllieHub.ViewModels.Controls;

/// <summary>
/// View-model of the settings screen. Each change is saved at once.
/// </summary>
public class ConfigViewModel : ReactiveObject
{
    private static readonly ThemeVariant[] _themes = [ThemeVariant.Default, ThemeVariant.Light, ThemeVariant.Dark];
    private readonly AppConfig _config;
    private readonly Window _mainWindow;
    private int _maxLogSize;
    private bool _minimizeToTray;
    private int _themeIndex;

    /// <summary>
    /// Creates the settings screen of <paramref name="config"/> for <paramref name="mainWindow"/>, and applies the saved theme.
    /// </summary>
    public ConfigViewModel(AppConfig config, Window mainWindow)
    {
        _config = config;
        _mainWindow = mainWindow;
        _maxLogSize = config.MaxLogSize;
        _minimizeToTray = config.MinimizeToTray;
        _themeIndex = config.ThemeIndex;
        Application.Current!.RequestedThemeVariant = _themes[_themeIndex];

        BotsDirectory = new(config.BotsDirectory, mainWindow, path => Save(() => config.BotsDirectory = path));
        BackupsDirectory = new(config.BackupsDirectory, mainWindow, path => Save(() => config.BackupsDirectory = path));
        LogsDirectory = new(config.LogsDirectory, mainWindow, path => Save(() => config.LogsDirectory = path));

        var dependencyFolder = Path.Combine(Path.GetDirectoryName(config.FilePath)!, "deps");
        Dependencies =
        [
            new("ffmpeg", config.FfmpegUrl, dependencyFolder),
            new("yt-dlp", config.YtdlpUrl, dependencyFolder),
        ];
    }

    /// <summary>
    /// The directory the bot instances are installed in.
    /// </summary>
    public DirectoryViewModel BotsDirectory { get; }

    /// <summary>
    /// The directory the backups of the bot instances are stored in.
    /// </summary>
    public DirectoryViewModel BackupsDirectory { get; }

    /// <summary>
    /// The directory the logs of the bot instances are stored in.
    /// </summary>
    public DirectoryViewModel LogsDirectory { get; }

    /// <summary>
    /// The programs that music playback needs.
    /// </summary>
    public IReadOnlyList<DependencyButtonViewModel> Dependencies { get; }

    /// <summary>
    /// The maximum size of a log file, in MB. 0 disables logging.
    /// </summary>
    public int MaxLogSize
    {
        get => _maxLogSize;
        private set => this.RaiseAndSetIfChanged(ref _maxLogSize, value);
    }

    /// <summary>
    /// Whether closing the main window hides it in the system tray. Changed only by <see cref="ToggleMinimizeToTrayAsync"/>,
    /// so that the checkbox's click changes it once.
    /// </summary>
    public bool MinimizeToTray
    {
        get => _minimizeToTray;
        private set => this.RaiseAndSetIfChanged(ref _minimizeToTray, value);
    }

    /// <summary>
    /// The theme: 0 Auto (follows the system), 1 Light, 2 Dark. Applied at once.
    /// </summary>
    public int ThemeIndex
    {
        get => _themeIndex;
        set
        {
            this.RaiseAndSetIfChanged(ref _themeIndex, value);
            Application.Current!.RequestedThemeVariant = _themes[value];
            Save(() => _config.ThemeIndex = value);
        }
    }

    /// <summary>
    /// Moves the maximum log size by 1 MB, never below 0.
    /// </summary>
    public Task SpinMaxLogSizeAsync(SpinDirection direction)
    {
        MaxLogSize = Math.Max(0, MaxLogSize + (direction is SpinDirection.Increase ? 1 : -1));
        Save(() => _config.MaxLogSize = MaxLogSize);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Flips whether closing the main window hides it in the system tray.
    /// </summary>
    public Task ToggleMinimizeToTrayAsync()
    {
        MinimizeToTray = !MinimizeToTray;
        Save(() => _config.MinimizeToTray = MinimizeToTray);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Shows the About window as a dialog of the main window.
    /// </summary>
    public Task OpenAboutMeAsync()
        => new AboutMeView { ViewModel = new AboutMeViewModel() }.ShowDialog(_mainWindow);

    private void Save(Action change)
    {
        change();
        _config.Save();
    }
}

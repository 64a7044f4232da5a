using Avalonia.Media;
using ReactiveUI;

namespace EllieHub.ViewModels.Controls;

/// <summary>
/// View-model of a button that shows whether a dependency is installed and installs it.
/// </summary>
public class DependencyButtonViewModel : ReactiveObject
{
    private static readonly HttpClient _http = new();
    private readonly string _url;
    private readonly string _filePath;
    private string _buttonText = string.Empty;
    private IBrush _color = Brushes.Transparent;
    private bool _isEnabled;

    /// <summary>
    /// Creates the button of the program <paramref name="name"/>, downloaded from <paramref name="url"/>
    /// into <paramref name="dependencyFolder"/>, and checks whether it is installed there or on PATH.
    /// </summary>
    public DependencyButtonViewModel(string name, string url, string dependencyFolder)
    {
        Text = name;
        _url = url;
        _filePath = Path.Combine(dependencyFolder, name);

        var isInstalled = File.Exists(_filePath)
            || (Environment.GetEnvironmentVariable("PATH") ?? string.Empty)
                .Split(Path.PathSeparator)
                .Any(folder => File.Exists(Path.Combine(folder, name)));

        if (isInstalled)
            SetState("Installed", Brushes.Green, false);
        else
            SetState("Install", Brushes.RoyalBlue, true);
    }

    /// <summary>
    /// The dependency's name.
    /// </summary>
    public string Text { get; }

    /// <summary>
    /// The button's text: Install, Installing... or Installed.
    /// </summary>
    public string ButtonText
    {
        get => _buttonText;
        private set => this.RaiseAndSetIfChanged(ref _buttonText, value);
    }

    /// <summary>
    /// The brush of the current state.
    /// </summary>
    public IBrush Color
    {
        get => _color;
        private set => this.RaiseAndSetIfChanged(ref _color, value);
    }

    /// <summary>
    /// Whether the button can be clicked: only while the dependency is not installed.
    /// </summary>
    public bool IsEnabled
    {
        get => _isEnabled;
        private set => this.RaiseAndSetIfChanged(ref _isEnabled, value);
    }

    /// <summary>
    /// Installs the dependency: downloads it and makes it executable.
    /// When that fails, nothing is left behind and the button offers to install again.
    /// </summary>
    public async Task RaiseClick()
    {
        SetState("Installing...", Brushes.DarkOrange, false);

        try
        {
            var bytes = await _http.GetByteArrayAsync(_url);
            Directory.CreateDirectory(Path.GetDirectoryName(_filePath)!);
            await File.WriteAllBytesAsync(_filePath, bytes);

            if (!OperatingSystem.IsWindows())
                File.SetUnixFileMode(_filePath, File.GetUnixFileMode(_filePath) | UnixFileMode.UserExecute | UnixFileMode.GroupExecute | UnixFileMode.OtherExecute);

            SetState("Installed", Brushes.Green, false);
        }
        catch (Exception)
        {
            File.Delete(_filePath);
            SetState("Install", Brushes.RoyalBlue, true);
        }
    }

    private void SetState(string buttonText, IBrush color, bool isEnabled)
    {
        ButtonText = buttonText;
        Color = color;
        IsEnabled = isEnabled;
    }
}

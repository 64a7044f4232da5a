using System.Text.Json;
using System.Text.Json.Serialization;

namespace EllieHub.Models;

/// <summary>
/// The app's settings, kept as JSON in one file in the app's data folder.
/// </summary>
public sealed class AppConfig
{
    /// <summary>
    /// The directory the bot instances are installed in.
    /// </summary>
    public string BotsDirectory { get; set; } = null!;

    /// <summary>
    /// The directory the backups of the bot instances are stored in.
    /// </summary>
    public string BackupsDirectory { get; set; } = null!;

    /// <summary>
    /// The directory the logs of the bot instances are stored in.
    /// </summary>
    public string LogsDirectory { get; set; } = null!;

    /// <summary>
    /// The maximum size of a log file, in MB. 0 disables logging.
    /// </summary>
    public int MaxLogSize { get; set; } = 1;

    /// <summary>
    /// Whether closing the main window hides it in the system tray instead of quitting.
    /// </summary>
    public bool MinimizeToTray { get; set; }

    /// <summary>
    /// The theme: 0 Auto, 1 Light, 2 Dark.
    /// </summary>
    public int ThemeIndex { get; set; }

    /// <summary>
    /// Where ffmpeg is downloaded from.
    /// </summary>
    public string FfmpegUrl { get; set; } = "https://github.com/eugeneware/ffmpeg-static/releases/latest/download/ffmpeg-linux-x64";

    /// <summary>
    /// Where yt-dlp is downloaded from.
    /// </summary>
    public string YtdlpUrl { get; set; } = "https://github.com/yt-dlp/yt-dlp/releases/latest/download/yt-dlp";

    /// <summary>
    /// The settings file; its folder is the app's data folder.
    /// </summary>
    [JsonIgnore]
    public string FilePath { get; private set; } = null!;

    /// <summary>
    /// Reads the settings from <paramref name="filePath"/>, with defaults for what it lacks.
    /// The default directories are created in the file's folder.
    /// </summary>
    public static AppConfig Load(string filePath)
    {
        var config = File.Exists(filePath)
            ? JsonSerializer.Deserialize<AppConfig>(File.ReadAllText(filePath))!
            : new AppConfig();

        var folder = Path.GetDirectoryName(filePath)!;
        config.FilePath = filePath;
        config.BotsDirectory ??= Directory.CreateDirectory(Path.Combine(folder, "bots")).FullName;
        config.BackupsDirectory ??= Directory.CreateDirectory(Path.Combine(folder, "backups")).FullName;
        config.LogsDirectory ??= Directory.CreateDirectory(Path.Combine(folder, "logs")).FullName;
        return config;
    }

    /// <summary>
    /// Writes the settings to their file.
    /// </summary>
    public void Save()
        => File.WriteAllText(FilePath, JsonSerializer.Serialize(this));
}

using System.Diagnostics;
using Avalonia.Controls;
using Avalonia.Platform.Storage;
using ReactiveUI;

namespace EllieHub.ViewModels.Controls;

/// <summary>
/// View-model of a directory box with its Browse and Open buttons.
/// </summary>
public class DirectoryViewModel : ReactiveObject
{
    private readonly Window _window;
    private readonly Action<string> _save;
    private string _directoryPath;
    private bool _isValidDirectory;

    /// <summary>
    /// Creates the view-model of a box that shows <paramref name="directoryPath"/>, whose folder picker
    /// belongs to <paramref name="window"/> and which hands each valid path to <paramref name="save"/>.
    /// </summary>
    public DirectoryViewModel(string directoryPath, Window window, Action<string> save)
    {
        _directoryPath = directoryPath;
        _isValidDirectory = Directory.Exists(directoryPath);
        _window = window;
        _save = save;
    }

    /// <summary>
    /// The path in the box. Only a path to an existing directory is saved.
    /// </summary>
    public string DirectoryPath
    {
        get => _directoryPath;
        set
        {
            this.RaiseAndSetIfChanged(ref _directoryPath, value);
            IsValidDirectory = Directory.Exists(value);

            if (IsValidDirectory)
                _save(value);
        }
    }

    /// <summary>
    /// Whether <see cref="DirectoryPath"/> names an existing directory.
    /// </summary>
    public bool IsValidDirectory
    {
        get => _isValidDirectory;
        private set => this.RaiseAndSetIfChanged(ref _isValidDirectory, value);
    }

    /// <summary>
    /// Lets the user pick a folder and puts it in the box. Cancelling changes nothing.
    /// </summary>
    public async Task SelectFolderAsync()
    {
        var folders = await _window.StorageProvider.OpenFolderPickerAsync(new FolderPickerOpenOptions());

        if (folders.Count is not 0 && folders[0].TryGetLocalPath() is { } path)
            DirectoryPath = path;
    }

    /// <summary>
    /// Opens <paramref name="directoryPath"/> in the desktop's file manager.
    /// </summary>
    public void OpenFolder(string directoryPath)
        => Process.Start(new ProcessStartInfo(directoryPath) { UseShellExecute = true });
}

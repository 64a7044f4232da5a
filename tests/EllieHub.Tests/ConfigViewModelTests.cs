/*
 * Tests the settings screen under the headless platform. Each test builds the main window through
 * TestApp over a fresh temporary folder and changes settings through the view-model or simulated
 * mouse input. It then restarts by calling Start again on the same folder, which reloads
 * config.json, to check what was saved.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.Input;
using Avalonia.LogicalTree;
using Avalonia.Styling;
using EllieHub.Views.Controls;
using EllieHub.Views.Windows;
using static EllieHub.Tests.TestApp;

namespace EllieHub.Tests;

public class ConfigViewModelTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so each test gets its own empty folder.
    /// </summary>
    private readonly string _folder = Directory.CreateTempSubdirectory().FullName;

    [AvaloniaFact]
    public async Task SettingsOutlastARestartAndAMissingFileGivesTheDefaults()
    {
        // The folder has no config.json yet, so Load uses the defaults and creates the bots,
        // backups and logs folders.
        var viewModel = Start(_folder);

        Assert.Equal(Path.Combine(_folder, "bots"), viewModel.BotsDirectory.DirectoryPath);
        Assert.True(viewModel.BotsDirectory.IsValidDirectory);
        Assert.True(viewModel.BackupsDirectory.IsValidDirectory);
        Assert.True(viewModel.LogsDirectory.IsValidDirectory);
        Assert.Equal(1, viewModel.MaxLogSize);

        await viewModel.SpinMaxLogSizeAsync(SpinDirection.Increase);

        // A fresh start reads the file written by the spin: 1 + 1 = 2.
        Assert.Equal(2, Start(_folder).MaxLogSize);
    }

    [AvaloniaFact]
    public void OnlyAnExistingDirectoryIsSaved()
    {
        var viewModel = Start(_folder);
        var existing = Directory.CreateDirectory(Path.Combine(_folder, "other")).FullName;

        viewModel.LogsDirectory.DirectoryPath = existing;
        // The missing folder is never created, so only the logs path reaches the save callback,
        // and backups keeps its default on restart.
        viewModel.BackupsDirectory.DirectoryPath = Path.Combine(_folder, "missing");

        Assert.True(viewModel.LogsDirectory.IsValidDirectory);
        Assert.False(viewModel.BackupsDirectory.IsValidDirectory);
        var restarted = Start(_folder);
        Assert.Equal(existing, restarted.LogsDirectory.DirectoryPath);
        Assert.Equal(Path.Combine(_folder, "backups"), restarted.BackupsDirectory.DirectoryPath);
    }

    [AvaloniaFact]
    public async Task SpinnerMovesByOneAndStopsAtZero()
    {
        var viewModel = Start(_folder);

        await viewModel.SpinMaxLogSizeAsync(SpinDirection.Decrease);
        await viewModel.SpinMaxLogSizeAsync(SpinDirection.Decrease);

        // The steps go 1 to 0, then Math.Max(0, -1) = 0.
        Assert.Equal(0, viewModel.MaxLogSize);
        Assert.Equal(0, Start(_folder).MaxLogSize);
    }

    [AvaloniaFact]
    public void ThemeIsAppliedAtOnceAndSaved()
    {
        var viewModel = Start(_folder);

        viewModel.ThemeIndex = 2;

        // ActualThemeVariant checks that the theme was applied, not just requested.
        Assert.Equal(ThemeVariant.Dark, Application.Current!.ActualThemeVariant);
        var restarted = Start(_folder);
        Assert.Equal(2, restarted.ThemeIndex);

        restarted.ThemeIndex = 0;

        // Index 0 maps to ThemeVariant.Default, so the request is checked rather than the resolved
        // theme.
        Assert.Equal(ThemeVariant.Default, Application.Current.RequestedThemeVariant);
    }

    [AvaloniaFact]
    public void ClosingHidesTheWindowOnlyWhileMinimizeToTrayIsOn()
    {
        var window = CreateMainWindow(_folder);
        var closed = false;
        window.Closed += (_, _) => closed = true;
        window.Show();
        // The test clicks the checkbox in the real view, at (5, 5) in its own coordinates, so the
        // binding path is covered and one click flips the setting once.
        var checkBox = window.GetLogicalDescendants().OfType<CheckBox>().Single();
        var point = checkBox.TranslatePoint(new Point(5, 5), window)!.Value;

        window.MouseDown(point, MouseButton.Left);
        window.MouseUp(point, MouseButton.Left);

        Assert.True(((ConfigView)window.Content!).ViewModel!.MinimizeToTray);
        Assert.True(Start(_folder).MinimizeToTray);
        window.Close();
        Assert.False(window.IsVisible);
        // With the setting on, Close only hides the window, and Closed never fires.
        Assert.False(closed);

        window.Show();
        // The second click turns the setting off, so the next Close really closes the window.
        window.MouseDown(point, MouseButton.Left);
        window.MouseUp(point, MouseButton.Left);
        window.Close();

        Assert.True(closed);
    }

    [AvaloniaFact]
    public async Task AboutOpensAsADialogOfTheMainWindow()
    {
        var window = CreateMainWindow(_folder);
        window.Show();

        // Not awaited yet, since the dialog's task completes only when the dialog closes.
        var dialog = ((ConfigView)window.Content!).ViewModel!.OpenAboutMeAsync();

        var about = Assert.IsType<AboutMeView>(Assert.Single(window.OwnedWindows));
        Assert.True(about.IsVisible);
        // Every button on the About window must have a command bound.
        Assert.All(about.GetLogicalDescendants().OfType<Button>(), button => Assert.NotNull(button.Command));
        about.Close();
        await dialog;
    }
}

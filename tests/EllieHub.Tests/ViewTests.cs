/*
 * Tests two views on their own, without the app's main window. The console's text box must follow
 * Output and the title, stay read-only and keep its caret at the end. UpdateView must open as an
 * owned dialog with its image and text.
 */
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.LogicalTree;
using EllieHub.ViewModels.Controls;
using EllieHub.Views.Controls;

namespace EllieHub.Tests;

public class ViewTests
{
    [AvaloniaFact]
    public void FakeConsoleShowsAppendedOutputWithTheCaretAtItsEnd()
    {
        var viewModel = new FakeConsoleViewModel { ApplicationTitle = "Ellie" };
        var console = new FakeConsole { ViewModel = viewModel };
        // The window is shown so that the console is attached and its bindings apply.
        new Window { Content = console }.Show();
        var textBox = (TextBox)console.Content!;

        viewModel.Output += "Starting...\n";
        viewModel.Output += "Ready.";

        Assert.Equal("Starting...\nReady.", textBox.Text);
        // After each append, the caret must sit at the end of the text.
        Assert.Equal(textBox.Text!.Length, textBox.CaretIndex);
        Assert.Equal("Ellie", textBox.Watermark);
        Assert.True(textBox.IsReadOnly);
    }

    [AvaloniaFact]
    public void UpdateViewOpensAsADialogWithItsMessageAndImage()
    {
        var owner = new Window();
        owner.Show();
        var update = new UpdateView();

        // The task is discarded because it completes only when the dialog closes.
        _ = update.ShowDialog(owner);

        Assert.True(update.IsVisible);
        Assert.Same(owner, update.Owner);
        Assert.NotNull(update.GetLogicalDescendants().OfType<Image>().Single().Source);
        Assert.Contains(update.GetLogicalDescendants().OfType<TextBlock>(), text => text.Text == "This might take a few minutes.");
    }
}

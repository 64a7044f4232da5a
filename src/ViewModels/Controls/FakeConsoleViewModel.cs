using ReactiveUI;

namespace EllieHub.ViewModels.Controls;

/// <summary>
/// View-model of the console view, which shows a program's output.
/// </summary>
public class FakeConsoleViewModel : ReactiveObject
{
    private string _output = string.Empty;
    private string _applicationTitle = string.Empty;

    /// <summary>
    /// The text shown in the console.
    /// </summary>
    public string Output
    {
        get => _output;
        set => this.RaiseAndSetIfChanged(ref _output, value);
    }

    /// <summary>
    /// The title, shown as the console's watermark.
    /// </summary>
    public string ApplicationTitle
    {
        get => _applicationTitle;
        set => this.RaiseAndSetIfChanged(ref _applicationTitle, value);
    }
}

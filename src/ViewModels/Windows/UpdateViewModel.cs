using ReactiveUI;

namespace EllieHub.ViewModels.Windows;

/// <summary>
/// View-model of the design-only update window; it has no members.
/// </summary>
public class UpdateViewModel : ReactiveObject
{
}

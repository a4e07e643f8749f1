/*
 * NavigationService calls these hooks on a page's binding context: OnNavigatingTo before the push,
 * OnNavigatedTo once the page shows, and OnNavigatedFrom when it is left. All of them default to
 * no work.
 */
namespace NameGenerator.Application.ViewModels;

using System.ComponentModel;
using System.Runtime.CompilerServices;

public abstract class ViewModelBase : INotifyPropertyChanged
{
    public virtual Task OnNavigatingTo(object parameter)
    {
        return Task.CompletedTask;
    }

    public virtual Task OnNavigatedFrom(bool isForwardNavigation)
    {
        return Task.CompletedTask;
    }

    public virtual Task OnNavigatedTo()
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// CallerMemberName supplies the calling member's name when no property name is passed.
    /// </summary>
    public virtual void RaisePropertyChanged([CallerMemberName] string property = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
    }

    public event PropertyChangedEventHandler PropertyChanged;
}

/*
 * Declares the active child slot and its derived flag for a parent view model.
 */
namespace BelveVex.Presentation.Interface
{
    public interface IParentViewModel
    {
        IChildViewModel ActiveChildViewModel { get; set; }

        bool IsActiveChild { get; }
    }
}

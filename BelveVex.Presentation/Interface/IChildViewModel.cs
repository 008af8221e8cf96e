/*
 * Declares the parent link and editing flag that a child view model exposes.
 */
namespace BelveVex.Presentation.Interface
{
    public interface IChildViewModel
    {
        IParentViewModel Parent { get; set; }

        bool IsEditing { get; set; }
    }
}

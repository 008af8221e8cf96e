/*
 * Provides the shared base for view models: a lazily created EntityFContext, a display name read
 * from application resources, parent and child links used to switch the active child view, an
 * editing flag, and message box helpers that translate keys through resources. Property setters
 * raise OnPropertyChanging before a change and OnPropertyChanged after it, using methods inherited
 * from PropertyNotifier. Because the class implements both IParentViewModel and IChildViewModel,
 * one instance can hold an active child and also point back to its own parent.
 */
using System;
using System.Windows;
using BelveVex.BusinessLogic;
using BelveVex.BusinessLogic.Base;
using BelveVex.Presentation.Interface;

namespace BelveVex.Presentation.Base
{
    public abstract class ViewModelBase : PropertyNotifier, IParentViewModel, IChildViewModel
    {
        #region Properties

        // BelveVex Database Manager
        private EntityFContext _DbManager;
        /// <summary>
        /// The context is created on first read and reused afterwards, so each view model instance
        /// works against a single context of its own.
        /// </summary>
        public EntityFContext DbManager { get { return _DbManager = _DbManager ?? new EntityFContext(); } }

        public string DisplayName
        {
            get
            {
                object value;
                try
                {
                    // Looks up a resource keyed by the runtime type name, such as
                    // "CustomerViewModel". If there is none, the type name itself is returned.
                    value = Application.Current.TryFindResource(this.GetType().Name);
                    return value != null ? Convert.ToString(value) : this.GetType().Name;
                }
                catch
                {
                    // Reached when the lookup throws, for instance when Application.Current is
                    // null outside a running WPF application.
                    return "UNDEFINED";
                }
            }

        }

        // Internal
        private bool _isEditing = false;
        private IChildViewModel _activeChild;

        public IChildViewModel ActiveChildViewModel
        {
            get
            {
                return _activeChild;
            }
            set
            {
                // The changing notifications are raised even when the value is unchanged, because
                // the equality check below guards only the assignment.
                OnPropertyChanging("ActiveChildViewModel");
                OnPropertyChanging("IsActiveChild");
                OnPropertyChanging("DisplayName");

                if (_activeChild != value)
                {
                    _activeChild = value;
                }

                OnPropertyChanged("ActiveChild");
                // IsActiveChild has no setter, so its change is announced here, where the value it
                // is derived from changes.
                OnPropertyChanged("IsActiveChild");
                OnPropertyChanged("ActiveChildViewModel");
            }
        }

        public bool IsActiveChild
        {
            get
            {
                return (ActiveChildViewModel != null);
            }
        }

        private IParentViewModel _parent;
        public IParentViewModel Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                if (_parent != value)
                {
                    OnPropertyChanging("Parent");
                    _parent = value;
                    OnPropertyChanged("Parent");
                }
            }
        }

        public bool IsEditing
        {
            get { return _isEditing; }
            set
            {
                if (_isEditing == value) return;
                OnPropertyChanging("IsEditing");
                _isEditing = value;
                OnPropertyChanged("IsEditing");
            }

        }

        #endregion

        #region Method

        public void ShowMessage(string titleKey, string contentKey, MessageBoxImage messageIcon)
        {
            try
            {
                string messageCaption = titleKey;
                string message = contentKey;
                // Both arguments are resource keys. When a key has no resource, its text is shown
                // as it stands, so "Confirm Save" appears verbatim as the caption.
                object messageResource = Application.Current.TryFindResource(contentKey);
                object messageCaptionResource = Application.Current.TryFindResource(titleKey);
                if (messageResource != null)
                    message = Convert.ToString(messageResource);
                if (messageCaptionResource != null)
                    messageCaption = Convert.ToString(messageCaptionResource);
                MessageBox.Show(message, messageCaption, MessageBoxButton.OK, messageIcon, MessageBoxResult.OK);
            }
            catch
            {
                // If the lookup or the first display throws, the raw keys are shown instead. An
                // exception from this call is not caught.
                MessageBox.Show(contentKey, titleKey, MessageBoxButton.OK, messageIcon, MessageBoxResult.OK);
            }
        }


        public MessageBoxResult ShowMessageDialog(string titleKey, string contentKey, MessageBoxButton messagebutton, MessageBoxImage messageIcon)
        {
            // No stays the result whenever the lookup or the dialog throws, because the empty
            // catch leaves this default in place. Callers that compare against Yes therefore treat
            // a failure as a refusal.
            MessageBoxResult result = MessageBoxResult.No;
            try
            {
                string messageCaption = titleKey;
                string message = contentKey;
                object messageResource =  Application.Current.TryFindResource(contentKey);
                object messageCaptionResource = Application.Current.TryFindResource(titleKey);
                if (messageResource != null)
                    message = Convert.ToString(messageResource);
                if (messageCaptionResource != null)
                    messageCaption = Convert.ToString(messageCaptionResource);
                result = MessageBox.Show(message, messageCaption, messagebutton, messageIcon);
            }
            catch
            {
            }
            return result;
        }

        #endregion
    }
}

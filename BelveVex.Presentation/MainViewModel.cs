/*
 * Acts as the top-level view model, which loads modules by name and keeps them for reuse.
 * ModuleCommand runs LoadModule between setting IsBusy to true and back to false, all within one
 * synchronous call. LoadModule maps a module name to a view model type. GetModule returns an
 * existing instance from ViewModelItems or creates one whose Parent is this object, so the child's
 * commands can set this object's ActiveChildViewModel.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using BelveVex.Presentation.Base;
using BelveVex.Presentation.Command;

namespace BelveVex.Presentation
{
    public class MainViewModel : ViewModelBase
    {
        #region Data Members

        // Observable
        ObservableCollection<ViewModelBase> _ViewModelItems = new ObservableCollection<ViewModelBase>();
        public ObservableCollection<ViewModelBase> ViewModelItems
        {
            get { return _ViewModelItems; }
            set
            {
                if (_ViewModelItems == value) return;
                OnPropertyChanging("ViewModelItems");
                _ViewModelItems = value;
                OnPropertyChanged("ViewModelItems");
            }
        }

        ViewModelBase activeViewModel = null;
        public ViewModelBase ActiveViewModel
        {
            get { return activeViewModel; }
            set
            {
                if (activeViewModel == value) return;
                OnPropertyChanging("ActiveViewModel");
                activeViewModel = value;
                OnPropertyChanged("ActiveViewModel");
            }
        }

        // Bool
        private bool _isBusy = false;
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {

                if (_isBusy != value)
                {
                    OnPropertyChanging("IsBusy");
                    _isBusy = value;
                    OnPropertyChanged("IsBusy");
                }
            }
        }

        // System.Windows.Input.ICommand
        private ICommand _moduleCommand;
        public ICommand ModuleCommand
        {
            // IsBusy returns to false only if LoadModule returns normally. An exception from
            // LoadModule leaves the flag set.
            get { return _moduleCommand = new DelegateCommand<string>(param => { IsBusy = true; LoadModule(param); IsBusy = false; }); }
        }
        #endregion

        #region Method

        private void LoadModule(string param)
        {
            ViewModelBase viewModel = null;
            // Only "Customer" is recognised. Any other string, or null, leaves viewModel null and
            // so clears the active child.
            switch (param)
            {
                case "Customer":
                    viewModel = GetModule<CustomerViewModel>();
                    break;
            }
            ActiveChildViewModel = viewModel;
            
        }

        /// <summary>
        /// Method for getting and creating of module
        /// </summary>
        private ViewModelBase GetModule<T>() where T : ViewModelBase, new()
        {
            // Check if type exists
            // else create new instance
            // set the parent of the active viewModel to this instance
            // then add it to the view mode items collection
            ViewModelBase viewModelBase
                = ViewModelItems.FirstOrDefault(e => e.GetType().Name.Equals(typeof(T).Name));
            // Matching compares simple type names, so the first item whose class name equals the
            // name of T is reused along with all its state, such as a customer still being edited.
            if (viewModelBase == null)
            {
                viewModelBase = new T();
                viewModelBase.Parent = this;
                ViewModelItems.Add(viewModelBase);
            }
            return viewModelBase;
        }

        public bool OnApplicationClosing()
        {
            // Returns true without any checks.
            return true;
        }
        #endregion
    }
}

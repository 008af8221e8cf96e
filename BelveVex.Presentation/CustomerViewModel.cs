/*
 * Manages the customer list and the one customer being viewed, added, edited or deleted, writing
 * changes through the shared DbManager context. Setting ActiveCustomer keeps the passed instance
 * in _underLyingCustomer and works on the object returned by Clone, with IsEditing set while a
 * customer is active. ViewCommand and AddNewCommand also make this view model the parent's active
 * child, so Parent must be set first, as MainViewModel.GetModule does. Save and delete ask for
 * confirmation through ShowMessageDialog and report the outcome through ShowMessage, and each
 * command is built with one of the Validate methods.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BelveVex.BusinessLogic.Entities;
using BelveVex.Presentation.Base;
using BelveVex.Presentation.Command;

namespace BelveVex.Presentation
{
    public class CustomerViewModel : ViewModelBase
    {
        #region Data Members

        private ObservableCollection<Customer> _Customers;
        public ObservableCollection<Customer> Customers
        {
            // The collection is filled from DbManager.Customers on the first read only. Later
            // reads return the same collection, which the save and delete commands update
            // alongside the database.
            get { return _Customers = _Customers ?? new ObservableCollection<Customer>(DbManager.Customers); }
            set
            {
                if (_Customers == value) return;
                OnPropertyChanging("Customers");
                _Customers = value;
                OnPropertyChanged("Customers");
            }
        }



        // Holds the original object
        private Customer _underLyingCustomer;

        private Customer _activeCustomer;
        public Customer ActiveCustomer
        {
            get { return _activeCustomer; }
            set
            {
                OnPropertyChanging("ActiveCustomer");
                if (value != null)
                {
                    value.IsDirty = false;
                    _underLyingCustomer = value;
                    _activeCustomer = value.Clone<Customer>();
                }
                else
                {
                    _activeCustomer = null;
                    _underLyingCustomer = null;
                }
                // IsEditing follows the value: true for any customer, and false after cancel,
                // delete or the save of a new customer.
                IsEditing = (value != null);
                OnPropertyChanged("ActiveCustomer");
            }
        }
        #endregion

        // Commands
        private ICommand _viewCommand;
        public ICommand ViewCommand
        {
            // A new command object is built on every read. Its action selects the customer and
            // then asks Parent to show this view model.
            get { return _viewCommand = new DelegateCommand<Customer>(param =>
            {
                ActiveCustomer = param; Parent.ActiveChildViewModel = this;
            }, ValidateView); }
        }

        private ICommand _addNewCommand;
        public ICommand AddNewCommand
        {
            get { return _addNewCommand = new DelegateCommand(() =>
            {
                Customer customer = new Customer();
                // IsExists set to false sends the first save down the insert branch and keeps
                // ValidateDelete false until that save.
                customer.IsExists = false;
                ActiveCustomer = customer; Parent.ActiveChildViewModel = this;
            }, ValidateAdd); }
        }

        private ICommand _cancelCommand;
        public ICommand CancelCommand
        {
            get { return _cancelCommand = new DelegateCommand(() =>
            {
                ActiveCustomer = null;
            }, ValidateCancel); }
        }

        private ICommand _deleteCommand;
        public ICommand DeleteCommand
        {
            get
            {
                return _deleteCommand = new DelegateCommand(() =>
                {
                    try
                    {
                        // Confirm the deletion from the user
                        if (ShowMessageDialog("Confirm Delete", "Are you sure to delete the record ?", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            // The record is looked up by the CustomerID of the working object. A
                            // null result shows the not-found message and deletes nothing.
                            Customer customer = DbManager.Customers.Find(ActiveCustomer.CustomerID);
                            if (customer != null)
                            {
                                DbManager.Customers.Remove(customer);
                                DbManager.SaveChanges();
                                // The kept _underLyingCustomer is removed rather than
                                // ActiveCustomer, because it is the instance that was passed in
                                // when the customer was selected.
                                Customers.Remove(_underLyingCustomer);
                                ActiveCustomer = null;
                                ShowMessage("Deleted successfully","Record deleted successfully",MessageBoxImage.Asterisk);
                            }
                            else
                                ShowMessage("Delete failed", "Record not found to be deleted", MessageBoxImage.Hand);
                        }
                    }
                    catch (InvalidOperationException)
                    {
                        // InvalidOperationException gets a fixed message, while any other
                        // exception shows its own Message text.
                        ShowMessage("Delete failed", "Failed to delete the record", MessageBoxImage.Hand);
                    }
                    catch (Exception ex)
                    {
                        ShowMessage("Unknown Error", string.Format("Error Details: {0}", ex.Message), MessageBoxImage.Hand);
                    }
                }, ValidateDelete);
            }
        }

        private ICommand _saveCommand;
        public ICommand SaveCommand
        {
            get
            {
                return _saveCommand = new DelegateCommand(() =>
                {
                    try
                    {
                        // Confirm the save from the user
                        if (ShowMessageDialog("Confirm Save", "Are you sure to save the record ?", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {

                            // A new customer is added to both the context and the list and then
                            // deselected. An existing one is looked up by ID, and its five edited
                            // fields are copied onto the found record before saving, which leaves
                            // the customer selected.
                            if (ActiveCustomer.IsExists == false)
                            {
                                DbManager.Customers.Add(ActiveCustomer);
                                DbManager.SaveChanges();
                                Customers.Add(ActiveCustomer);
                                // The flag is set only after SaveChanges succeeds. If SaveChanges
                                // throws, a catch block shows the error and the customer stays
                                // selected with IsExists false.
                                ActiveCustomer.IsExists = true;
                                ActiveCustomer = null;
                            }
                            else
                            {
                                Customer underLyingCustomer = DbManager.Customers.Find(ActiveCustomer.CustomerID);
                                underLyingCustomer.CustomerName = ActiveCustomer.CustomerName;
                                underLyingCustomer.Age = ActiveCustomer.Age;
                                underLyingCustomer.DOB = ActiveCustomer.DOB;
                                underLyingCustomer.Email = ActiveCustomer.Email;
                                underLyingCustomer.Phone = ActiveCustomer.Phone;
                                DbManager.SaveChanges();
                            }
                            ShowMessage("Saved successfully", "Record saved successfully",MessageBoxImage.Asterisk);
                        }
                    }
                    catch (InvalidOperationException)
                    {
                        ShowMessage("Save failed", "Failed to save the record", MessageBoxImage.Hand);
                    }
                    catch (Exception ex)
                    {
                        ShowMessage("Unknown Error", string.Format("Error Details: {0}", ex.Message), MessageBoxImage.Hand);
                    }
                }, ValidateSave);
            }
        }




        #region Validations

        public bool ValidateView(Customer customer)
        {
            return customer != null;
        }

        public bool ValidateAdd()
        {
            return ActiveCustomer == null;
        }

        public bool ValidateDelete()
        {
            // Requires IsExists, so a customer that has been added but not yet saved cannot be
            // deleted.
            return ActiveCustomer != null && ActiveCustomer.IsExists == true;
        }

        public bool ValidateSave()
        {
            // IsValid is read from the working object, so whether a save is allowed depends on
            // that object's own validation.
            return ActiveCustomer != null && ActiveCustomer.IsValid == true;
        }

        public bool ValidateCancel()
        {
            return ActiveCustomer != null;
        }

        #endregion
    }
}

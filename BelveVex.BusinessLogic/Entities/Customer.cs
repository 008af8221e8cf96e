/*
 * Customer entity that announces every change to its six stored properties. Each setter goes
 * through Set, which calls PropertyNotifier's OnPropertyChanging before storing the value and
 * OnPropertyChanged after. IsExists and IsDirty are NotMapped, so EF neither writes nor reads
 * them, and IsValid is computed from the name alone.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using BelveVex.BusinessLogic.Base;

namespace BelveVex.BusinessLogic.Entities
{
    public class Customer : PropertyNotifier
    {
        private long _customerID;
        public long CustomerID
        {
            get { return _customerID; }
            set { Set(ref _customerID, value, "CustomerID"); }
        }

        private string _customerName;
        [MaxLength(100)]
        public string CustomerName
        {
            get { return _customerName; }
            set { Set(ref _customerName, value, "CustomerName"); }
        }

        private short? _age;
        public short? Age
        {
            get { return _age; }
            set { Set(ref _age, value, "Age"); }
        }

        private DateTime? _dob;
        public DateTime? DOB
        {
            get { return _dob; }
            set { Set(ref _dob, value, "DOB"); }
        }

        private string _email;
        [MaxLength(100)]
        public string Email
        {
            get { return _email; }
            set { Set(ref _email, value, "Email"); }
        }

        private string _phone;
        [MaxLength(20)]
        public string Phone
        {
            get { return _phone; }
            set { Set(ref _phone, value, "Phone"); }
        }

        // True for a customer read from the database; a new one is set false
        [NotMapped]
        public bool IsExists { get; set; } = true;

        /// <summary>
        /// Not stored, and nothing in this class sets it, so it stays false until outside code
        /// changes it.
        /// </summary>
        [NotMapped]
        public bool IsDirty { get; set; }

        /// <summary>
        /// The name is the only required value: null, empty or whitespace such as "  " gives false,
        /// while "Dora" gives true whatever the other fields hold.
        /// </summary>
        public bool IsValid
        {
            get { return !string.IsNullOrWhiteSpace(CustomerName); }
        }

        /// <summary>
        /// Notifies even when the new value equals the old one, because nothing here compares them
        /// first.
        /// </summary>
        private void Set<T>(ref T field, T value, string info)
        {
            OnPropertyChanging(info);
            field = value;
            OnPropertyChanged(info);
        }
    }
}

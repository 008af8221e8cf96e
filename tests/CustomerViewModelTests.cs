/*
 * xUnit tests for the customer module and the customer table, all run against one database file in
 * a new temp folder. Each test seeds rows through EntityFContext with Saved, then opens the module
 * through MainViewModel's ModuleCommand. Rows from earlier tests stay in the file, so checks look
 * up customers by name or use Contains instead of counting rows. The last two tests work on
 * EntityFContext alone and read back in fresh contexts.
 */
using System;
using System.IO;
using System.Linq;
using BelveVex.BusinessLogic;
using BelveVex.BusinessLogic.Entities;
using BelveVex.BusinessLogic.Migrations;
using BelveVex.Presentation;
using System.Data.Entity.Migrations;
using Xunit;

namespace BelveVex.Tests
{
    // One class, so its tests run one at a time against one fresh database file
    public class CustomerViewModelTests
    {
        /// <summary>
        /// This has to run before any test opens a context, so that a connection string starting
        /// with |DataDirectory| resolves into this folder. The GUID keeps separate runs from
        /// sharing a file.
        /// </summary>
        static CustomerViewModelTests()
        {
            string folder = Path.Combine(Path.GetTempPath(), "belvevex-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            AppDomain.CurrentDomain.SetData("DataDirectory", folder);
        }

        /// <summary>
        /// Uses its own short-lived context and returns the same instance, whose CustomerID EF
        /// fills in from the database during SaveChanges.
        /// </summary>
        private static Customer Saved(string name)
        {
            var customer = new Customer { CustomerName = name, DOB = new DateTime(1980, 5, 17), Email = name + "@example.com", Phone = "555-0100" };
            using (var context = new EntityFContext())
            {
                context.Customers.Add(customer);
                context.SaveChanges();
            }
            return customer;
        }

        /// <summary>
        /// Opens the module the way the menu would and casts the active child. The out parameter
        /// hands back the MainViewModel for checks on the parent.
        /// </summary>
        private static CustomerViewModel Module(out MainViewModel main)
        {
            main = new MainViewModel();
            main.ModuleCommand.Execute("Customer");
            return (CustomerViewModel)main.ActiveChildViewModel;
        }

        [Fact]
        public void ListShowsTheSavedCustomersAfterFirstRan()
        {
            Saved("Ada");
            Saved("Brian");
            MainViewModel main;
            // The module loads its list only after both saves, so both names must be in it.
            var names = Module(out main).Customers.Select(c => c.CustomerName).ToList();

            Assert.Contains("Ada", names);
            Assert.Contains("Brian", names);
            // The history table must hold exactly one entry, First, which shows the initializer
            // applied that migration and nothing more.
            Assert.Equal(new[] { "201202151502277_First" }, new DbMigrator(new Configuration()).GetDatabaseMigrations());
        }

        [Fact]
        public void ViewOpensACopyOfTheListedCustomer()
        {
            Saved("Carla");
            MainViewModel main;
            var module = Module(out main);
            Customer listed = module.Customers.First();

            // Without a customer parameter the view command refuses, yet Execute with a listed
            // customer still opens it.
            Assert.False(module.ViewCommand.CanExecute(null));
            module.ViewCommand.Execute(listed);

            // The active customer is a separate object with the listed one's values, so edits to
            // it cannot reach the list before a save.
            Assert.NotSame(listed, module.ActiveCustomer);
            Assert.Equal(listed.CustomerID, module.ActiveCustomer.CustomerID);
            Assert.Equal(listed.CustomerName, module.ActiveCustomer.CustomerName);
            Assert.Equal(listed.DOB, module.ActiveCustomer.DOB);
            Assert.True(module.IsEditing);
            Assert.True(module.DeleteCommand.CanExecute(null));
            // Viewing a customer keeps this module as the parent's active child.
            Assert.Same(module, main.ActiveChildViewModel);
        }

        [Fact]
        public void AddNewAllowsSaveOnlyOnceNamed()
        {
            MainViewModel main;
            var module = Module(out main);

            Assert.True(module.AddNewCommand.CanExecute(null));
            module.AddNewCommand.Execute(null);

            // A new customer is marked as not yet in the database.
            Assert.False(module.ActiveCustomer.IsExists);
            // While a new customer is open, a second cannot be added, and this one can be neither
            // saved without a name nor deleted.
            Assert.False(module.AddNewCommand.CanExecute(null));
            Assert.False(module.SaveCommand.CanExecute(null));
            Assert.False(module.DeleteCommand.CanExecute(null));
            module.ActiveCustomer.CustomerName = "Dora";
            // Setting the name makes IsValid true, and the save command now allows it.
            Assert.True(module.SaveCommand.CanExecute(null));
        }

        [Fact]
        public void CancelLeavesTheListedCustomerAsItWas()
        {
            Saved("Emil");
            MainViewModel main;
            var module = Module(out main);
            Customer listed = module.Customers.First(c => c.CustomerName == "Emil");
            module.ViewCommand.Execute(listed);
            module.ActiveCustomer.CustomerName = "Edited";

            // Cancel drops the copy and leaves editing mode, so the listed object keeps its
            // original name.
            module.CancelCommand.Execute(null);

            Assert.Null(module.ActiveCustomer);
            Assert.False(module.IsEditing);
            Assert.Equal("Emil", listed.CustomerName);
        }

        [Fact]
        public void SaveInsertsThenUpdates()
        {
            // Works on EntityFContext alone: insert, read back, update, then a second read in a
            // new context, so the value comes from the database and not from a tracked object.
            Customer saved = Saved("Fiona");
            Assert.NotEqual(0, saved.CustomerID);
            using (var context = new EntityFContext())
            {
                Customer read = context.Customers.Find(saved.CustomerID);
                // Compares the four stored values pairwise, DOB included, so the date must survive
                // the round trip unchanged.
                Assert.Equal(new object[] { "Fiona", saved.DOB, saved.Email, saved.Phone },
                    new object[] { read.CustomerName, read.DOB, read.Email, read.Phone });
                read.CustomerName = "Fiona Updated";
                context.SaveChanges();
            }
            using (var context = new EntityFContext())
                Assert.Equal("Fiona Updated", context.Customers.Find(saved.CustomerID).CustomerName);
        }

        [Fact]
        public void DeleteRemovesTheCustomer()
        {
            Customer saved = Saved("Gus");
            using (var context = new EntityFContext())
            {
                // Find loads the row so that Remove has a tracked entity to delete.
                context.Customers.Remove(context.Customers.Find(saved.CustomerID));
                context.SaveChanges();
            }
            using (var context = new EntityFContext())
                Assert.Null(context.Customers.Find(saved.CustomerID));
        }
    }
}

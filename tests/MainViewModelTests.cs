/*
 * Checks that opening the Customer module makes a CustomerViewModel, parented to main, the active
 * child with IsBusy false, and that a second open reuses it.
 */
using BelveVex.Presentation;
using Xunit;

namespace BelveVex.Tests
{
    public class MainViewModelTests
    {
        [Fact]
        public void ModuleCommandOpensTheCustomerModuleOnce()
        {
            var main = new MainViewModel();
            main.ModuleCommand.Execute("Customer");

            var customers = Assert.IsType<CustomerViewModel>(main.ActiveChildViewModel);
            Assert.Same(main, customers.Parent);
            Assert.False(main.IsBusy);

            main.ModuleCommand.Execute("Customer");
            Assert.Same(customers, main.ActiveChildViewModel);
            Assert.Single(main.ViewModelItems);
        }
    }
}

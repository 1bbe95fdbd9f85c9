/*
 * Unity injects a StoreMessageTestClass through the Dependency-marked property, and DisplayMessage
 * shows that object's Message text in a Windows Forms message box.
 */
using Unity;
using System.Windows.Forms;

namespace RalteDor
{
    public class ShowMessageTestClass : IShowMessageTestClass
    {
        private StoreMessageTestClass storeMessage;

        [Dependency]
       public StoreMessageTestClass StoreMessage
        {
            get { return storeMessage; }
            set { storeMessage = value; }
        }

           
        public void DisplayMessage()
        {
            MessageBox.Show(StoreMessage.Message);
        }
    }
}

/*
 * Loads, edits and saves an Azure account name and secret access key in a WPF window. On
 * construction it asks the service, through a WCF call, for both registry values and shows the
 * account name, while the secret key is kept in a field and only shown while its text box has
 * focus. Apply checks that neither value is empty, writes both to a local file credential store,
 * then sends them to the service as a two-entry registry request. The outcome is reported in a
 * message box. The duplex channel factory is borrowed from the owning main window.
 */
using System;
using Attributes;
using System.Windows;
using System.Windows.Controls;
using System.ServiceModel;

using AttributesCodeInjector.AttsException;
using AttsInjectorHelper;
using CredentialStore.Security;

namespace RalteDor.CloudSetups
{
    /// <summary>
    /// Interaction logic for SetAzureAcctInfo.xaml
    /// </summary>
    public partial class SetAzureAcctInfo : Window
    {
        /// <summary>
        /// Backing field for the lazily built shared store; it is static, so every window instance
        /// sees the same one.
        /// </summary>
        private static AzureFileCredentialStore _azureFileCredentialStore;
        public static AzureFileCredentialStore AzureFileCredentialStore
        {
            get
            {
                // The first read constructs the store with the fixed passphrase argument and file
                // name and caches it; later reads return the cached instance.
                return _azureFileCredentialStore ??
                       (_azureFileCredentialStore =
                        new AzureFileCredentialStore(
                            "<credential-store-passphrase>", "AzureDesktopCredentialsCSharp.xml"));
            }
        }
        /// <summary>
        /// Real secret key behind the masked text box. It is filled from the service on load and
        /// from the text box on LostFocus, and it is the value Apply validates and saves.
        /// </summary>
        private string _azureSecretAccessKey;

        public MainWindow MainWindowParent { get; private set; }

        /// <summary>
        /// Forwards to the main window's factory; with no parent the getter yields null and the
        /// setter does nothing.
        /// </summary>
        public DuplexChannelFactory<IclWebCommServiceRef.IclWebCommService> IclDuplexChannelFactory
        {
            get { return MainWindowParent != null ? (MainWindowParent.IclDuplexChannelFactory) : null; }
            set { if (MainWindowParent != null) MainWindowParent.IclDuplexChannelFactory = value; }
        }

        public IclWebCommServiceRef.IclWebCommService CurrentChannel { get; set; }

        /// <summary>
        /// Exposes the same factory through its ICommunicationObject interface, which
        /// DuplexChannelFactory implements.
        /// </summary>
        public ICommunicationObject CommunicationObject
        {
            [CatchAllExceptionHandlingAttribute]
            get
            {
                return IclDuplexChannelFactory;
            }
            // Any call to this private setter throws InvalidOperationException, so the value can
            // only be read.
            [CatchAllExceptionHandlingAttribute] private set { throw new InvalidOperationException(); }
        }

        [CatchAllExceptionHandlingAttribute]
        public SetAzureAcctInfo(MainWindow mainWindow) {
            // Must run before GetAzureAcctInfo, which writes into txtAzureAccountName.
            InitializeComponent();
            MainWindowParent = mainWindow;
            GetAzureAcctInfo();
        }

        [CatchAllExceptionHandlingAttribute]
        private void GetAzureAcctInfo()
        {
            var cloudAccountRegistry = new IclWebCommServiceRef.WcfCloudAccountRegistry();
            // The request holds exactly two keys with no values. The response is read back by
            // position, so index 0 must stay the account name and index 1 the secret key.
            cloudAccountRegistry.WcfCloudAccountRegistryKeys = new IclWebCommServiceRef.WcfCloudAccountRegistryKeys[2];
            cloudAccountRegistry.WcfCloudAccountRegistryKeys[0] = new IclWebCommServiceRef.WcfCloudAccountRegistryKeys { RegistryName = IclWebCommServiceRef.CloudAcctRegistryEnums.AzureAccountName };
            cloudAccountRegistry.WcfCloudAccountRegistryKeys[1] = new IclWebCommServiceRef.WcfCloudAccountRegistryKeys { RegistryName = IclWebCommServiceRef.CloudAcctRegistryEnums.AzureSecretAccessKey };

            // The returned object replaces the request; the channel argument is passed as null.
            cloudAccountRegistry = DoWCFGetAzureAccountRegistryKeys(null, cloudAccountRegistry);
            // Values come back as object and are cast to string. The account name goes straight to
            // its text box, while the key is only stored in the field.
            txtAzureAccountName.Text = (string)cloudAccountRegistry.WcfCloudAccountRegistryKeys[0].RegistryValue;
            _azureSecretAccessKey = (string)cloudAccountRegistry.WcfCloudAccountRegistryKeys[1].RegistryValue;
        }

        /// <summary>
        /// Execute the WCF call to get the cloud provider credentials
        /// </summary>
        /// <param name="currentChannel">not used.  This is here to facilitate attributes </param>
        /// <param name="cloudAccountRegistry">object with account keys to read</param>
        /// <returns>the account keys with their values</returns>
        [OnWCFProxyCallTest]
        [ServiceExceptionHandling]
        private IclWebCommServiceRef.WcfCloudAccountRegistry DoWCFGetAzureAccountRegistryKeys(IclWebCommServiceRef.IclWebCommService currentChannel,
            IclWebCommServiceRef.WcfCloudAccountRegistry cloudAccountRegistry)
        {
            // Sends the key list to the service and returns whatever object the service sends
            // back, in place of the one passed in.
            cloudAccountRegistry =
                currentChannel.GetCloudAccountRegistryKeys(cloudAccountRegistry);

            return cloudAccountRegistry;
        }

        private void txtAzureAccountName_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        private void txtAzureAccountName_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        [CatchAllExceptionHandlingAttribute]
        private void txtAzureSecretAccessKey_GotFocus(object sender, RoutedEventArgs e)
        {
            // Shows the real key while the box has focus, so the user can edit it.
            txtAzureSecretAccessKey.Text = _azureSecretAccessKey;
        }

        [CatchAllExceptionHandlingAttribute]
        private void txtAzureSecretAccessKey_LostFocus(object sender, RoutedEventArgs e)
        {
            // The text must be saved before the mask overwrites it; in the other order the
            // asterisks would become the stored key. Focusing and leaving without typing keeps the
            // key unchanged, because GotFocus put the real value back.
            _azureSecretAccessKey = txtAzureSecretAccessKey.Text;
            txtAzureSecretAccessKey.Text = "*****************************************";
        }


        [CatchAllExceptionHandlingAttribute]
        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            string accountName = txtAzureAccountName.Text;
            string secretAccessKey = _azureSecretAccessKey;

            // Checks run in order, account name first. The first failure shows its message, moves
            // focus to the offending box and returns without saving anything.
            if (string.IsNullOrEmpty(accountName))
            {
                txtErrorMessages.Text = "Azure 'AccountName' CANNOT be left blank.";
                txtAzureAccountName.Focus();
                return;
            }

            if (string.IsNullOrEmpty(secretAccessKey))
            {
                txtErrorMessages.Text = "Azure 'SecretAccessKey' CANNOT be left blank.";
                txtAzureSecretAccessKey.Focus();
                return;
            }

            // A new store instance is built here rather than using the shared property; its Store
            // is called through the AbstractCredentialStore type.
            var azureFileCredentialStore = new AzureFileCredentialStore(
                "<credential-store-passphrase>", "AzureDesktopCredentialsCSharp.xml");
            azureFileCredentialStore.AccountName = accountName;
            azureFileCredentialStore.SecretAccessKey = secretAccessKey;
            ((AbstractCredentialStore)azureFileCredentialStore).Store();

            // Runs after the local save, so the local file is written even if the service update
            // then fails.
            CreateCloudRegKeys(accountName, secretAccessKey);
        }

        private void CreateCloudRegKeys(string accountName, string secretAccessKey)
        {
            var cloudAccountRegistry = new IclWebCommServiceRef.WcfCloudAccountRegistry();
            cloudAccountRegistry.WcfCloudAccountRegistryKeys = new IclWebCommServiceRef.WcfCloudAccountRegistryKeys[2];
            cloudAccountRegistry.WcfCloudAccountRegistryKeys[0] = new IclWebCommServiceRef.WcfCloudAccountRegistryKeys
            {
                RegistryName = IclWebCommServiceRef.CloudAcctRegistryEnums.AzureAccountName,
                RegistryValue = accountName
            };
            cloudAccountRegistry.WcfCloudAccountRegistryKeys[1] = new IclWebCommServiceRef.WcfCloudAccountRegistryKeys
            {
                RegistryName = IclWebCommServiceRef.CloudAcctRegistryEnums.AzureSecretAccessKey,
                RegistryValue = secretAccessKey
            };

            // True means the service accepted the keys and the success box was already shown
            // inside the call; any other result falls through to the failure box.
            if (DoWCFSetAzureAccountRegistryKeys(null, cloudAccountRegistry))
                return;

            MessageBox.Show("Save Failed.  Verify RalteDor service is running and try again.", "Account Information", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
        }

        /// <summary>
        /// Execute the WCF call to set the cloud provider credentials
        /// </summary>
        /// <param name="currentChannel">not used.  This is here to facilitate attributes </param>
        /// <param name="cloudAccountRegistry">object with account to set</param>
        /// <returns>true is success</returns>
        [OnWCFProxyCallTest]
        [ServiceExceptionHandling]
        private bool DoWCFSetAzureAccountRegistryKeys(IclWebCommServiceRef.IclWebCommService currentChannel,
            IclWebCommServiceRef.WcfCloudAccountRegistry cloudAccountRegistry)
        {
            // The success message is shown here, so the caller only has to report failures.
            if (currentChannel.SetCloudAccountRegistryKeys(cloudAccountRegistry))
            {
                MessageBox.Show("Your Azure account information saved successfully.", "Account Information", MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
                return true;
            }

            // The service refused the update, and CreateCloudRegKeys turns this into the "Save
            // Failed" message.
            return false;
        }
    }
}

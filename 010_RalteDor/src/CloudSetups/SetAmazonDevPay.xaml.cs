using System;
using System.Windows;
using System.Windows.Input;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.ServiceModel;
using System.ServiceProcess;

using Amazon.LS;
using Attributes;

using RalteDor.IclWebCommServiceRef;
using AttsInjectorHelper;
using AttributesCodeInjector.AttsException;

using CSharpDevPaySample.UI;
using CredentialStore.Security;

namespace RalteDor.CloudSetups
{
    /// <summary>
    /// Interaction logic for SetAmazonDevPay.xaml
    /// </summary>
    public partial class SetAmazonDevPay : Window
    {
        #region Private Static Fields

        private static AmazonFileCredentialStore _amazonFileCredentialStore;

        #endregion

        #region Public Static Accessors

        /// <summary>
        /// Accessor to the AmazonFileCredentialStore class.
        /// This is used to access Amazon DevPay userToken, accessKeyId, and secretAccessKey 
        /// stored in DevPayDesktopCredentialsCSharp.xml
        /// </summary>
        public static AmazonFileCredentialStore AmazonFileCredentialStore
        {
            get
            {
                // Created on first read and reused after that; it reads the same file name that
                // btnApply_Click writes.
                return _amazonFileCredentialStore ??
                       (_amazonFileCredentialStore = new AmazonFileCredentialStore("CREDENTIAL_STORE_PASSWORD_PLACEHOLDER", "DevPayDesktopCredentialsCSharp.xml"));
            }
        }

        #endregion //Public Static Accessors

        /// <summary>
        /// Public Property Exposing SetAmazonDevPay Parent
        /// </summary>
        public MainWindow MainWindowParent { get; private set; }
        
        // WCF Variables
        #region WCF Service Channel Variables
            
        //=== Wcf LAN duplex Variables. ===//

        /// <summary>
        /// Public Property Exposing the IclDuplexChannelFactory of MainWindowParent
        /// </summary>
        public DuplexChannelFactory<IclWebCommService> IclDuplexChannelFactory
        {
            get
            {
                // Returns null while no parent window is set, and the setter then drops the value,
                // so this window keeps no factory of its own.
                return MainWindowParent != null ? MainWindowParent.IclDuplexChannelFactory : null;
            }
            set
            {
                if (MainWindowParent != null) MainWindowParent.IclDuplexChannelFactory = value;
            }
        }


        /// <summary>
        /// Public Property Exposing the current WCF channel.
        /// Used in WCF test calls.
        /// </summary>
        public IclWebCommService CurrentChannel { get; set; }

        /// <summary>
        /// Used to catch channel exception return error messages, etc..
        /// </summary>
        public ICommunicationObject CommunicationObject
        {
            // Exposes the parent's channel factory as an ICommunicationObject; the setter always
            // throws, so callers can only read it.
            [CatchAllExceptionHandling]
            get { return IclDuplexChannelFactory; }
            [CatchAllExceptionHandling]
            private set { throw new InvalidOperationException(); }
        }


        #endregion //WCF Client Properties

        #region Constructor

        /// <summary>
        /// Creates the Amazon DevPay activation window.
        /// </summary>
        /// <param name="mainWindow"></param>
        public SetAmazonDevPay(MainWindow mainWindow)
        {
            InitializeComponent();

            this.MainWindowParent = mainWindow;
        }

        #endregion //Constructor
        
        #region Apply/Cancel Routines

        /// <summary>
        /// Handles the 'Apply' button click.
        /// </summary>
        /// <param name="sender">Standard Sender Object</param>
        /// <param name="e">Standard RoutedEventArgs Arguements</param>
        [CatchAllExceptionHandling]
        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            var productActivationKey = this.txtProductActKey.Text; //ie. IMGA-CLD1C-86AA-B8EXX 
            // Null or empty input stops here before the license service is contacted; a key of
            // only spaces still passes.
            if (string.IsNullOrEmpty(productActivationKey))
            {
                this.txtErrorMessages.Text = "Your 'Activation Key' CANNOT be left blank.";
                this.txtProductActKey.Focus();
                return;
            }

            // Default settings for the license service call.
            var config = new AmazonLSConfig();
                
            // Trades the activation key and product token for a user token and an access key pair,
            // which everything below depends on. A refusal throws, and the method's
            // [CatchAllExceptionHandling] logs it; nothing is stored.
            var userCredentials = 
                Services.ActivateDesktopProduct(productActivationKey, "{ProductToken}PRODUCT_TOKEN_PLACEHOLDER", config);

            // A new store instance rather than the static accessor; both use the same password and
            // file name, so they refer to the same credentials file.
            var credentialStore = new AmazonFileCredentialStore("CREDENTIAL_STORE_PASSWORD_PLACEHOLDER", "DevPayDesktopCredentialsCSharp.xml");
            {
                credentialStore.UserToken = userCredentials.UserToken;
                credentialStore.AccessKeyId = userCredentials.AccessKeyId;
                credentialStore.SecretAccessKey = userCredentials.SecretAccessKey;
            }
                
            // Saves the credentials locally before the service is told about them, so the local
            // file is written even when the service call below fails.
            credentialStore.Store();
                
            // Passes the same credentials to the background service as registry key entries.
            CreateCloudRegKeys(userCredentials);
        }

        private void CreateCloudRegKeys(Credentials userCredentials)
        {
            // The array length must match the three entries filled below; an unfilled slot would
            // go to the service as null.
            var wcfCloudAccountRegistry = new WcfCloudAccountRegistry { WcfCloudAccountRegistryKeys = new WcfCloudAccountRegistryKeys[3] };

            wcfCloudAccountRegistry.WcfCloudAccountRegistryKeys[0]
                = new WcfCloudAccountRegistryKeys
                      {
                          RegistryName = CloudAcctRegistryEnums.AmazonAccessKey,
                          RegistryValue = userCredentials.AccessKeyId
                      };
            wcfCloudAccountRegistry.WcfCloudAccountRegistryKeys[1]
                = new WcfCloudAccountRegistryKeys
                      {
                          RegistryName = CloudAcctRegistryEnums.AmazonSecretAccessKey,
                          RegistryValue = userCredentials.SecretAccessKey
                      };
            wcfCloudAccountRegistry.WcfCloudAccountRegistryKeys[2]
                = new WcfCloudAccountRegistryKeys
                      {
                          RegistryName = CloudAcctRegistryEnums.AmazonUserToken,
                          RegistryValue = userCredentials.UserToken
                      };

            //Set WCF Local Communication w/IclCommService

            if (DoWCFSetAmazonAccountRegistryKeys(null, wcfCloudAccountRegistry))
            {
            }
            else MessageBox.Show("Account Activation Failed.  Verify RalteDor service is running/or internet service is active and try again.", 
                                 "Account Activation", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
        }

        /// <summary>
        /// Calls the WCF service method
        /// to set the Amazon AccountRegistry Keys for new account creation.
        /// 
        /// Note that this method will bump up against a try-catch block to deal with any of the
        /// possible communication errors we might (will) encounter when first trying this behavior out.
        /// </summary>
        /// <param name="currentChannel">Named pipe service</param>
        /// <param name="cloudAccountRegistry">Account CloudRegistry Keyes for AmazonAccount Clouds</param>
        [ServiceExceptionHandling]
        [OnWCFProxyCallTest]

        private bool DoWCFSetAmazonAccountRegistryKeys(IclWebCommService currentChannel, WcfCloudAccountRegistry cloudAccountRegistry)
        {
            // A success message shows only when the service returns true; on false the caller
            // shows the failure message.
            if (currentChannel.SetCloudAccountRegistryKeys(cloudAccountRegistry))
            {
                MessageBox.Show("Your AmazonS3 account information was created successfully.",
                                "Account Activation", MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
                return true;
            }

            return false;
        }

        #endregion //Apply/Cancel Routines

        #region Hyperlink requests

        /// <summary>
        /// Event handler for the navigation request to the 'Sign Up for DevPay' hyperlink. Invokes Site.
        /// </summary>
        /// <param name="sender">Standard Sender Object</param>
        /// <param name="e">Standard Request Navigate Event</param>
        private void DevPayActivationKeyHyperLink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Opens the link target in the default browser; marking the event handled stops the
            // hyperlink from navigating itself.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }
        
        #endregion //Hyperlink requests

    } //EoF SetAmazonDevPay Win App
} //EoF RalteDor

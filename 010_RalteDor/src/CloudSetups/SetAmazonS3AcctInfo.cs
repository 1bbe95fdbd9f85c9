/*
 * Lets a user view and edit the AmazonS3 access key and secret access key kept by the RalteDor
 * service. The constructor loads both values through a WCF call. It puts the access key in its
 * text box and keeps the secret in a private field. The secret text box shows the real value only
 * while it has focus and shows asterisks otherwise. Apply sends the text box's access key and the
 * field's secret back in a second WCF call. Both calls build a two-entry registry array with the
 * access key at index 0 and the secret at index 1.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.Windows;
using AttributesCodeInjector.AttsException;
using Attributes;
using AttsInjectorHelper;
using PostSharp.Extensibility;
using RalteDor.IclWebCommServiceRef;

namespace RalteDor.CloudSetups
{
  // =================================================================
  //
  [CatchAllExceptionHandling]
  [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
  public partial class SetAmazonS3AcctInfo : Window
  {
    #region Private, Read-only Constant, and Static Fields
    /// <summary>
    /// Holds the real secret key; the secret text box only mirrors it while focused, so this field,
    /// not the box, is the value Apply saves.
    /// </summary>
    private string _amazonSecretAccessKey;
    #endregion

    public MainWindow MainWindowParent { get; private set; }

    #region AOP Service Method Call Tests and AOP Service Exception Handling

#pragma warning disable 169,649
    public DuplexChannelFactory<IclWebCommService> IclDuplexChannelFactory
    {
      // Forwards to the parent window's factory, so this window shares the parent's connection;
      // returns null when there is no parent.
      get => MainWindowParent?.IclDuplexChannelFactory;
      // Without a parent the assignment is silently dropped.
      set { if (MainWindowParent != null) MainWindowParent.IclDuplexChannelFactory = value; }
    }

    public IclWebCommService CurrentChannel { get; set; }

    public ICommunicationObject CommunicationObject
    {
      get
      {
        // Yields null when the factory is null; otherwise the cast succeeds because
        // DuplexChannelFactory derives from CommunicationObject.
        var returnValue = IclDuplexChannelFactory as ICommunicationObject;
        return returnValue;
      }

      private set
      {
        // The setter is private and always throws, so the property is read-only in practice.
        throw new InvalidOperationException();
      }
    }
#pragma warning restore 169,649
    #endregion

    #region Constructor, Destructor, Initialization and Quit

    // --------------------
    // Constructor
    // --------------------
    public SetAmazonS3AcctInfo(MainWindow mainWindow)
    {
      InitializeComponent();

      MainWindowParent = mainWindow;

      // Must follow InitializeComponent because loading writes straight into txtAmazonAccessKey.
      GetAmazonS3AcctInfo();
    }
    #endregion

    #region SetAmazonS3AcctInfo Window Methods and Event Handlers

    // --------------------
    //
    // --------------------
    private void GetAmazonS3AcctInfo()
    {
      var cloudAccountRegistry = new WcfCloudAccountRegistry
      {
        WcfCloudAccountRegistryKeys = new WcfCloudAccountRegistryKeys[2]
      };
      // Only the names are filled in; the returned array's RegistryValue entries are read back by
      // the same indices below.
      cloudAccountRegistry.WcfCloudAccountRegistryKeys[0] = new WcfCloudAccountRegistryKeys { RegistryName = CloudAcctRegistryEnums.AmazonAccessKey };
      cloudAccountRegistry.WcfCloudAccountRegistryKeys[1] = new WcfCloudAccountRegistryKeys { RegistryName = CloudAcctRegistryEnums.AmazonSecretAccessKey };

      cloudAccountRegistry = DoWCFGetAmazonAccountRegistryKeys(null, cloudAccountRegistry);

      // Indices must match the order set above; the casts throw if a returned value is not a
      // string, while null passes through.
      txtAmazonAccessKey.Text = (string)cloudAccountRegistry.WcfCloudAccountRegistryKeys[0].RegistryValue;
      _amazonSecretAccessKey = (string)cloudAccountRegistry.WcfCloudAccountRegistryKeys[1].RegistryValue;
    }

    // -----------------
    // AOP Justification = "To wrap WCF proxy exceptions".
    // -----------------
    [OnWCFProxyCallTest]
    [ServiceExceptionHandling]
    private WcfCloudAccountRegistry DoWCFGetAmazonAccountRegistryKeys(IclWebCommService currentChannel, WcfCloudAccountRegistry cloudAccountRegistry)
    {
      cloudAccountRegistry = currentChannel.GetCloudAccountRegistryKeys(cloudAccountRegistry);
      return cloudAccountRegistry;
    }

    // --------------------
    //
    // --------------------
    private void txtAmazonAccessKey_GotFocus(object sender, RoutedEventArgs e)
    {

    }

    // --------------------
    //
    // --------------------
    private void txtAmazonAccessKey_LostFocus(object sender, RoutedEventArgs e)
    {

    }


    // --------------------
    //
    // --------------------
    private void txtAmazonSecretAccessKey_GotFocus(object sender, RoutedEventArgs e)
    {
      // Reveals the real secret for editing while the box has focus.
      txtAmazonSecretAccessKey.Text = _amazonSecretAccessKey;
    }

    // --------------------
    //
    // --------------------
    private void txtAmazonSecretAccessKey_LostFocus(object sender, RoutedEventArgs e)
    {
      // Stores any edit before masking; the fixed-length asterisk string also hides how long the
      // secret is.
      _amazonSecretAccessKey = txtAmazonSecretAccessKey.Text;
      txtAmazonSecretAccessKey.Text = @"*****************************************";
    }

    // --------------------
    //
    // --------------------
    private void btnApply_Click(object sender, RoutedEventArgs e)
    {
      var newAccessKey = txtAmazonAccessKey.Text;
      // Taken from the field, which LostFocus updates, so an edit in the secret box only counts
      // once that box has lost focus.
      var newSecretAccessKey = _amazonSecretAccessKey;

      // The access key is checked first, so when both are blank only its message shows and focus
      // moves to its box.
      if (string.IsNullOrEmpty(newAccessKey))
      {
        txtErrorMessages.Text = @"AmazonS3 'AccessKey' CANNOT be left blank.";
        txtAmazonAccessKey.Focus();
      }
      else if (string.IsNullOrEmpty(newSecretAccessKey))
      {
        txtErrorMessages.Text = @"AmazonS3 'SecretAccessKey' CANNOT be left blank.";
        txtAmazonSecretAccessKey.Focus();
      }
      else
      {
        var cloudAccountRegistry = new WcfCloudAccountRegistry
        {
          WcfCloudAccountRegistryKeys = new WcfCloudAccountRegistryKeys[2]
        };
        cloudAccountRegistry.WcfCloudAccountRegistryKeys[0] = new WcfCloudAccountRegistryKeys { RegistryName = CloudAcctRegistryEnums.AmazonAccessKey, RegistryValue = newAccessKey };
        cloudAccountRegistry.WcfCloudAccountRegistryKeys[1] = new WcfCloudAccountRegistryKeys { RegistryName = CloudAcctRegistryEnums.AmazonSecretAccessKey, RegistryValue = newSecretAccessKey };

        // A false result shows the error box here; the success message is shown inside the set
        // method.
        if (!DoWCFSetAmazonAccountRegistryKeys(null, cloudAccountRegistry))
          MessageBox.Show("Save Failed.  Verify RalteDor service is running and try again.",
            "Account Information",
            MessageBoxButton.OK,
            MessageBoxImage.Error,
            MessageBoxResult.OK
            );
      }
    }

    // -----------------
    // AOP Justification = "To wrap WCF proxy exceptions".
    // -----------------
    [OnWCFProxyCallTest]
    [ServiceExceptionHandling]
    private bool DoWCFSetAmazonAccountRegistryKeys(IclWebCommService currentChannel, WcfCloudAccountRegistry cloudAccountRegistry)
    {
      // Success is reported here with a message box, so the caller only needs to handle a false
      // result.
      if (currentChannel.SetCloudAccountRegistryKeys(cloudAccountRegistry))
      {
        MessageBox.Show("Your AmazonS3 account information saved successfully.",
          "Account Information",
          MessageBoxButton.OK,
          MessageBoxImage.Information,
          MessageBoxResult.OK
          );
        return true;
      }

      return false;
    }

    #endregion
  }
}

namespace CredentialStore.Security {
    /// <summary>
    /// GarmetroPid is the GARMETRO identification information class.
    /// </summary>
    public class GarmetroPid {
        // Password is the GARMETRO pass phrase for encoding and decoding the credential store.
        public const string FilePassword = "<file-pass-phrase>";

        // PCode is the GARMETRO product code.
        public const string PCode = "";

        // PToken is the GARMETRO product token.
        public const string PToken = "{ProductToken}<product-token>";
    }
}

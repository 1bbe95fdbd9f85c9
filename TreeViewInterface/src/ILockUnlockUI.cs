namespace TreeViewInterface
{
    /// <summary>
    /// A window whose controls are locked while the trees load and unlocked afterwards.
    /// </summary>
    public interface ILockUnlockUI
    {
        void LockUI();
        void UnLockUI();
    }
}

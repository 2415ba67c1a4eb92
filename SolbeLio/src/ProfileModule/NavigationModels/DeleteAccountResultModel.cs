/*
 * Immutable result of the account deletion flow, stating whether the account was deleted.
 */
namespace SolbeLio.ProfileModule.NavigationModels
{
    public readonly struct DeleteAccountResultModel
    {
        public bool IsDeleted { get; }

        public DeleteAccountResultModel(bool isDeleted)
        {
            IsDeleted = isDeleted;
        }
    }
}

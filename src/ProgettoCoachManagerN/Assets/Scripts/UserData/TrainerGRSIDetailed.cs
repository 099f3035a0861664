/*
 * Pairs a trainer's storage id with its creation time. It looks up the storage row and the
 * training state afresh on every read instead of caching them. FinishTraining only raises
 * ActivityChanged for listeners and changes no state of its own.
 */
using Assets.Scripts.Helper;
using Common.Models.StorageModels.GridStorageItems;
using Obravel.Storage;

namespace Assets.Scripts.UserData
{
    /// <summary>
    /// A hired trainer of the gym: the storage trainer with the hiring date.
    /// </summary>
    public class TrainerGRSIDetailed
    {
        public short id;
        public int dateCreated;

        public event Assets.Scripts.User.ActivityInterruptedEventHandler ActivityChanged;

        public TrainerGRSIDetailed(short id, int dateCreated)
        {
            this.id = id;
            this.dateCreated = dateCreated;
        }

        public TrainerGRSI trainerGRSI
        {
            get { return Storage.GetGrid<TrainerGSI>().Get(id); }
        }

        public bool IsTraining
        {
            get { return Singleton<TrainingHelper>.Instance.isOnTraining(TrainingComponent.TRAINER, id); }
        }

        public void FinishTraining()
        {
            // Nothing happens when no handler is attached.
            if (ActivityChanged != null)
            {
                ActivityChanged();
            }
        }
    }
}

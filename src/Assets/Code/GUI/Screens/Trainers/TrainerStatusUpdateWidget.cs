/*
 * Shows training progress for one hired trainer. Init finds the trainer among the gym's hired
 * trainers and subscribes to its activity changes, and OnDestroy removes that subscription. A
 * trainer that is not hired leaves the widget hidden.
 */
using Assets.Scripts.Helper;
using Assets.Scripts.UserData;

public class TrainerStatusUpdateWidget : StatusUpdateWidgetBase
{
    private short trainerId;

    private TrainerGRSIDetailed myTrainer;

    public void Init(short _trainerId)
    {
        trainerId = _trainerId;

        if (GymManager.Instance.Gym.HiredTrainersDetailed.ContainsKey(_trainerId))
        {
            myTrainer = GymManager.Instance.Gym.HiredTrainersDetailed[_trainerId];
            myTrainer.ActivityChanged += UpdateTimers;
        }

        Init();
    }
    public override void UpdateTimers()
    {
        timeTilTrainingFinished = TrainingHelper.Instance.GetTimeToTrainerFinish(trainerId);

        // The activity listener is notified only while training time remains.
        if (timeTilTrainingFinished > 0 && activityListener != null) 
            activityListener();
    }

    protected override Status UpdateStatus()
    {
        if(myTrainer != null)
        {
            // A training trainer whose time has run out is ready to collect; one with time left
            // shows the remaining time.
            if (myTrainer.IsTraining && timeTilTrainingFinished <= 0) return Status.READYTOCOLLECT;
            else if (myTrainer.IsTraining && timeTilTrainingFinished > 0) return Status.TRAININGLEFT;
        }

        return Status.HIDDEN;
    }

    void OnDestroy()
    {
        if(myTrainer != null)
        {
            myTrainer.ActivityChanged -= UpdateTimers;
        }
    }
}

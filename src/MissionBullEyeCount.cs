using UnityEngine;

public class MissionBullEyeCount : Mission
{
        #region PRIVATE_ATTRIBUTES

        private bool tempcheck;

        #endregion

        #region PUBLIC_METHODS

        public override void RecordProgress(float progress)
        {
                if (missionDataPrefs.state != MissionState.IN_PROGRESS)
                        return;

                missionDataPrefs.currentValue += progress;

                tempcheck = CheckProgress();

                if (tempcheck && missionSlot != null)
                {
                        missionSlot.MissionCompleted();
                }
        }

        public override bool CheckProgress()
        {
                if (missionDataPrefs.currentValue >= missionData.targetValue)
                {
                        missionDataPrefs.state = MissionState.COMPLETED;
                        missionDataPrefs.currentValue = missionData.targetValue;
                        return true;
                }

                return false;
        }

        public override void ResetProgress()
        {
                base.ResetProgress();
        }

        #endregion
}

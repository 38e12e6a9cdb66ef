/*
 * Singleton registry of every CarInfo. It answers queries by unlock state, ID and high-level flag,
 * and it sets the two trunk notifications on LocalNotificationsManager from the chronometers of
 * the unlocked cars.
 */
using System.Collections.Generic;
using System;

public class ManagerCarInfo : Singleton<ManagerCarInfo>
{
    public static int firstCar = 1;
    public CarInfo tutorialCarInfo;

    public List<CarInfo> cars = new List<CarInfo>();

    void Start()
    {

    }

    public CarInfo[] GetCars(bool unlock)
    {
        return Array.FindAll(cars.ToArray(), x => x.IsUnlock() == unlock);
    }

    /// <summary>
    /// Returns null when no car has the ID; offer is not used in the lookup.
    /// </summary>
    public CarInfo GetCarInfoById(int carId, bool offer = false)
    {
        return cars.Find(x => x.ID == carId);
    }

    public CarInfo[] GetCarsHighLevel(bool highLevel)
    {
        return Array.FindAll(cars.ToArray(), x =>
            {
                // In practice this keeps the cars whose isHighLevel() equals highLevel.
                return (highLevel == true && x.carProgress.isHighLevel()) || (highLevel == false && x.carProgress.isHighLevel() == false);
            });
    }


    /// <summary>
    /// The notification is shown when at least one unlocked car has a full trunk chronometer, and
    /// hidden otherwise.
    /// </summary>
    public void AdvertCarTrunkReadyToClaim()
    {
        CarInfo[] readyTrunkToClaim = Array.FindAll(cars.ToArray(), x => x.IsUnlock() && x.carTrunkChronometer.IsFull());
        if (readyTrunkToClaim != null && readyTrunkToClaim.Length > 0)
        {
            float timeleft = float.MaxValue;
            CarInfo c = readyTrunkToClaim[0];
            for (int i = 0, max = readyTrunkToClaim.Length; i < max; i++)
            {
                if (readyTrunkToClaim[i].carTrunkChronometer.timeLeft < timeleft)
                {
                    timeleft = readyTrunkToClaim[i].carTrunkChronometer.timeLeft;
                    c = readyTrunkToClaim[i];
                }
            }
            Singleton<LocalNotificationsManager>.instance.notificacionCarTruckNotClaimed.mustShow = true;
        }
        else
        {
            Singleton<LocalNotificationsManager>.instance.notificacionCarTruckNotClaimed.mustShow = false;
        }
    }

    /// <summary>
    /// Sets the notification's time to the smallest positive timeLeft among unlocked cars; for
    /// example, 120 and 45 give 45. With no such car it is hidden and its time set to 0.
    /// </summary>
    public void AdvertCarTrunkAvailable()
    {
        CarInfo[] advertTrunkAvailable = Array.FindAll(cars.ToArray(), x => x.IsUnlock() && x.carTrunkChronometer.timeLeft > 0);
        if (advertTrunkAvailable != null && advertTrunkAvailable.Length > 0)
        {
            float timeleft = float.MaxValue;
            for (int i = 0, max = advertTrunkAvailable.Length; i < max; i++)
            {
                if (advertTrunkAvailable[i].carTrunkChronometer.timeLeft < timeleft)
                    timeleft = advertTrunkAvailable[i].carTrunkChronometer.timeLeft;
            }
            Singleton<LocalNotificationsManager>.instance.notificacionCarTruckAvailable.mustShow = true;
            Singleton<LocalNotificationsManager>.instance.notificacionCarTruckAvailable.timeLeft = timeleft;
        }
        else
        {
            Singleton<LocalNotificationsManager>.instance.notificacionCarTruckAvailable.mustShow = false;
            Singleton<LocalNotificationsManager>.instance.notificacionCarTruckAvailable.timeLeft = 0;
        }
    }
}

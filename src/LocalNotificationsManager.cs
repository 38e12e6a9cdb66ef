using System;
using UnityEngine;

/// <summary>
/// Notificaciones locales que se programan al salir del juego; aquí van siempre al log, no hay dispositivo que las muestre.
/// </summary>
public class LocalNotificationsManager : Singleton<LocalNotificationsManager> {
    private string TAG = "LocalNotificationsManager";

    [Serializable]
    public class LocalNotification
    {
        public string name;
        public bool mustShow;
        // Segundos hasta que se debe mostrar
        public float timeLeft;

        public LocalNotification(string name, bool mustShow = false)
        {
            this.name = name;
            this.mustShow = mustShow;
        }
    }

    public LocalNotification notificacionCarTruckNotClaimed = new LocalNotification("car_trunk_not_claimed");
    public LocalNotification notificacionCarTruckAvailable = new LocalNotification("car_trunk_available");
    public LocalNotification notificacionBundlesStarterLeft = new LocalNotification("bundles_starter_left");
    public LocalNotification notificacionMissionNotClaimed = new LocalNotification("mission_not_claimed");
    // Los tickets avisan cuando ManagerTickets calcula cuánto falta para llenarse
    public LocalNotification notificacionTickets = new LocalNotification("tickets_full", true) { timeLeft = -1 };

    void OnEnable()
    {
        ManagerPlayerSettigns.OnChangeNotifications += OnChangeNotifications;
    }

    void OnDisable()
    {
        ManagerPlayerSettigns.OnChangeNotifications -= OnChangeNotifications;
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
            ScheduleAll();
        else
            CancelAll();
    }

    void OnApplicationQuit()
    {
        ScheduleAll();
    }

    void OnChangeNotifications(bool enabledNotifications)
    {
        if (!enabledNotifications)
            CancelAll();
    }

    private void ScheduleAll()
    {
        CancelAll();
        if (!Singleton<ManagerPlayerSettigns>.instance.enabledNotifications)
            return;
        foreach (LocalNotification notification in new[] { notificacionCarTruckNotClaimed, notificacionCarTruckAvailable, notificacionBundlesStarterLeft, notificacionMissionNotClaimed, notificacionTickets })
        {
            if (notification.mustShow && notification.timeLeft >= 0)
                Debug.Log("[" + TAG + "] Notificación " + notification.name + " programada para dentro de " + notification.timeLeft + " segundos");
        }
    }

    private void CancelAll()
    {
        Debug.Log("[" + TAG + "] Notificaciones programadas canceladas");
    }
}

using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Economía del juego (precios, packs, tiempos, premios), leída al empezar de data/Economy.json; cada tabla se consulta por su DAO.
/// </summary>
public class EconomyManager : Singleton<EconomyManager> {
    private const string FILE_NAME = "data/Economy.json";

    public CarDAO carDAO;
    public ChallengeDAO challengeDAO;
    public AdsDAO adsDAO;
    public WorkshopDAO workshopDAO;
    public RouletteDAO rouletteDAO;
    public GachaDAO gachaDAO;
    public PhotoDAO photoDAO;
    public DailyRewardDAO dailyRewardDAO;
    public CarDiscountOfferDAO carDiscountOfferDAO;
    public BundleDAO bundleDAO;
    public BillingDAO billingDAO;
    public HardCurrencyDAO hardCurrencyDAO;
    public TicketsDAO ticketsDAO;
    public MissionDAO missionDAO;

    void Awake()
    {
        JsonUtility.FromJsonOverwrite(File.ReadAllText(SceneManager.FindFile(FILE_NAME)), this);
    }
}

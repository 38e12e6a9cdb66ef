/// <summary>
/// Controlador de anuncios.
/// </summary>
public interface IAds {
    void Init();
    void LoadAdBanner();
    void ShowAdBanner();
    void HideAdBanner();
    void LoadAdVideo(DoSomethingOnCloseAds doSomethingOnCloseAds);
    void ShowAdVideo(DoSomethingOnCloseAds doSomethingOnCloseAds);
    void LoadAdVideoWithPostProcess(DoSomethingOnCloseAds doSomethingOnCloseAds);
    void ShowAdVideoWithPostProcess(DoSomethingOnCloseAds doSomethingOnCloseAds);
}

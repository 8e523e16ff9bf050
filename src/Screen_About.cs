/*
 * Sets up the about screen on Init. The website button shows the configured sprite and opens the
 * configured link. The three store buttons show consecutive PelteNixList entries, starting from a
 * random index and wrapping around the list.
 */
using DG.Tweening;
using LorvaTor;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.UI;

public class Screen_About : MenuScreenBase
{
    public Image WebsiteImage;
    public Button WebsiteButton;
    
    public Image StoreImage;
    public Button StoreButton;
    
    public Image StoreImage2;
    public Button StoreButton2;
    
    public Image StoreImage3;
    public Button StoreButton3;
    protected override void Init()
    {
        base.Init();
        SetWebsiteButton();
        SetStoreButtons();
    }

    private void SetWebsiteButton()
    {
        WebsiteImage.sprite = GlobalConfig<GameSettings>.Instance.About.WebsiteSprite;
        // Listeners are cleared first so that repeated Init calls do not stack handlers.
        WebsiteButton.onClick.RemoveAllListeners();
             WebsiteButton.onClick.AddListener(() =>
             {
                 Application.OpenURL(GlobalConfig<GameSettings>.Instance.About.WebsiteLink);
             });
    }

    private void SetStoreButtons()
    {
        var RandItem = UnityEngine.Random.Range(0, GlobalConfig<GameSettings>.Instance.About.PelteNixList.Count);
        SetStoreButton(StoreImage, StoreButton,RandItem);
        // The modulo wraps the index, e.g. with 5 entries and RandItem 4 the buttons get entries
        // 4, 0 and 1.
        SetStoreButton(StoreImage2, StoreButton2,(RandItem+1) % GlobalConfig<GameSettings>.Instance.About.PelteNixList.Count);
        SetStoreButton(StoreImage3, StoreButton3,(RandItem+2) % GlobalConfig<GameSettings>.Instance.About.PelteNixList.Count);
    }
    
    private void SetStoreButton(Image i_StoreImage, Button i_StoreButton,int i_ID)
    {
        i_StoreImage.sprite = GlobalConfig<GameSettings>.Instance.About.PelteNixList[i_ID].Sprite;
        i_StoreButton.onClick.RemoveAllListeners();
        
        i_StoreButton.onClick.AddListener(() =>
        {            
            // Opens the Android market details page for the entry's AndroidStoreId, reading the
            // list again when clicked.
            Application.OpenURL("market://details?id=" + GlobalConfig<GameSettings>.Instance.About.PelteNixList[i_ID].AndroidStoreId);
        });
    }
}

using System.Collections;
using Frame.ScreenManagement;
using NUnit.Framework;
using TMPro;
using UnityEngine;
using UnityEngine.TestTools;
using UnityEngine.UI;
using Zenject;

/// <summary>
/// Play-mode tests for the yes/no popup; each test reloads the TestGenericPopup scene so no popup
/// from an earlier test is still open.
/// </summary>
public class TestGenericPopup
{
    // Text constants we are going to use to start the test with, and we are going to compare with the 
    //    data from the GameObjects later to assert
    private const string TestTitle = "TEST TITLE";
    private const string TestDescription = "TEST DESCRIPTION";
    private const string YesButtonText = "YES BUTTON";
    private const string NoButtonText = "NO BUTTON";
    
    // Game object names used for finding them, from the test prefab
    private const string TitleElementName = "INT_Title";
    private const string DescriptionElementName = "INT_Paragraph";
    private const string MiddleObjectContainerName = "INT_GameObjectContainer";
    private const string BlueButtonName = "INT_ButtonBlue";
    private const string GreenButtonName = "INT_ButtonGreen";
    private const string SmallButton1Name = "INT_ButtonBlueSmall_1";
    private const string SmallButton2Name = "INT_ButtonBlueSmall_2";
    private const string CloseButtonName = "CloseButton";
    
    // All the different elements we want to assert
    private GameObject TitleElementObject;
    private TextMeshProUGUI TitleElement;
    private GameObject DescriptionElementObject;
    private TextMeshProUGUI DescriptionElement;
    private GameObject MiddleObjectContainer;
    private GameObject BlueButtonObject;
    private Button BlueButton;
    private TextMeshProUGUI BlueButtonText;
    private GameObject GreenButtonObject;
    private Button GreenButton;
    private TextMeshProUGUI GreenButtonText;
    private GameObject SmallButton1Object;
    private Button SmallButton1;
    private TextMeshProUGUI SmallButton1Text;
    private GameObject SmallButton2Object;
    private Button SmallButton2;
    private TextMeshProUGUI SmallButton2Text;
    private GameObject CloseButtonObject;
    private Button CloseButton;
    private MultiusePopUpView multiusePopUpView;
    
    //Zenject injector
    private DiContainer container;
    
    //Values
    private const int MAX_BAR_SIZE = 1861;
    
    /// <summary>
    /// Loads the test scene and waits until loading is done before reading the container, because
    /// the SceneContext is not found until the scene is loaded.
    /// </summary>
    private IEnumerator InitTestScene ()
    {
        AsyncOperation loading = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("TestGenericPopup");
        yield return new WaitUntil(() => loading.isDone);

        container = UnityEngine.Object.FindObjectOfType<SceneContext>().Container;
    }

    // Grabs all the elements from the instantiated test prefab, for later assert;
    private void GetElements()
    {
        // Called after the popup has had time to open; every lookup uses the null-conditional so a
        // missing element stays null and the asserts, not this method, report it.
        multiusePopUpView = UnityEngine.Object.FindObjectOfType<MultiusePopUpView>();
        
        // Looks for any left over popup in the bundle from previous tests
        GameObject leftOver = GameObject.Find(SmallButton1Name);
        
        // GameObject.Find only returns active objects, so elements the popup type hides are found
        // as null.
        TitleElementObject = GameObject.Find(TitleElementName);
        TitleElement = TitleElementObject?.GetComponent<TextMeshProUGUI>();
        
        DescriptionElementObject = GameObject.Find(DescriptionElementName);
        DescriptionElement = DescriptionElementObject?.GetComponent<TextMeshProUGUI>();

        MiddleObjectContainer = GameObject.Find(MiddleObjectContainerName);

        BlueButtonObject = GameObject.Find(BlueButtonName);
        BlueButton = BlueButtonObject?.GetComponent<Button>();
        BlueButtonText = BlueButtonObject?.GetComponentInChildren<TextMeshProUGUI>();
        
        GreenButtonObject = GameObject.Find(GreenButtonName);
        GreenButton = GreenButtonObject?.GetComponent<Button>();
        GreenButtonText = GreenButtonObject?.GetComponentInChildren<TextMeshProUGUI>();
        
        SmallButton1Object = GameObject.Find(SmallButton1Name);
        SmallButton1 = SmallButton1Object?.GetComponent<Button>();
        SmallButton1Text = SmallButton1Object?.GetComponentInChildren<TextMeshProUGUI>();
        
        SmallButton2Object = GameObject.Find(SmallButton2Name);
        SmallButton2 = SmallButton2Object?.GetComponent<Button>();
        SmallButton2Text = SmallButton2Object?.GetComponentInChildren<TextMeshProUGUI>();
        
        CloseButtonObject = GameObject.Find(CloseButtonName);
        CloseButton = CloseButtonObject?.GetComponent<Button>();
    }
    
    /// <summary>
    /// This test will load the TestGenericPopup scene;
    /// Then opens a yes/no dialog through the popup service;
    /// Will assert that the popup element's that should be there are the correct elements from the test prefab of this test scene,
    ///     and will also assert that the data inside those element's is the correct text the test started with
    /// </summary>
    [UnityTest]
    public IEnumerator WhenOpened_ShowYesNoDialog_HasCorrectElementsVisibleAndTheyHaveTheCorrectData()
    {
        yield return InitTestScene();
        // Gives the scene's installers time to run before the popup service is resolved.
        yield return new WaitForSeconds(1f);
        
        var popupService = container.Resolve<IPopupService>();
        popupService.ShowYesNoDialog(TestTitle, TestDescription, YesButtonText, NoButtonText, showDontAskAgain:false, showIcon:true, showCloseCross:true);
        
        // The popup is shown asynchronously; searching right after the call would find nothing.
        yield return new WaitForSeconds(1f);
        GetElements();
        
        Assert.IsNotNull(multiusePopUpView);
        // Expected and actual are swapped in these asserts, which only affects the failure
        // message, not the result.
        Assert.AreEqual(multiusePopUpView.Type, MultiusePopUpView.PopUpType.YesNo);
        
        Assert.IsNotNull(TitleElementObject);
        Assert.AreEqual(TitleElement.text, TestTitle);
        
        Assert.IsNotNull(DescriptionElementObject);
        Assert.AreEqual(DescriptionElement.text, TestDescription);

        // The yes text is expected on the green button and the no text on the blue one.
        Assert.IsNotNull(GreenButtonObject);
        Assert.AreEqual(GreenButtonText.text, YesButtonText);

        Assert.IsNotNull(BlueButtonObject);
        Assert.AreEqual(BlueButtonText.text, NoButtonText);
        
        // The small buttons and the middle container are not used by a yes/no popup, so they must
        // not be active.
        Assert.IsNull(SmallButton1Object);
        Assert.IsNull(SmallButton2Object);
        Assert.IsNull(MiddleObjectContainer);
    }
    
    /// <summary>
    /// Uses the same base as WhenOpened_ShowYesNoDialog_HasCorrectElementsVisibleAndTheyHaveTheCorrectData;
    /// After opening then programmatically triggers the YES button onto of the game object from the test prefab;
    /// asserts that the yes callback was called and the no callback wasn't
    /// </summary>
    [UnityTest]
    public IEnumerator WhenYesButtonClicked_ShowYesNoDialog_ClosesAndCallsTheRightCallback()
    {
        yield return InitTestScene();
        yield return new WaitForSeconds(1f);
        
        bool yesPressed = false;
        bool noPressed = false;
        var popupService = container.Resolve<IPopupService>();
        popupService.ShowYesNoDialog(TestTitle, TestDescription, YesButtonText, NoButtonText, ()=>{ yesPressed = true;}, ()=>{ noPressed = true;}, showDontAskAgain:false, showIcon:true, showCloseCross:true);
        
        yield return new WaitForSeconds(1f);
        GetElements();

        // Invokes the click listeners directly, so no pointer input or event system is needed.
        GreenButton.onClick.Invoke();
        
        yield return new WaitForSeconds(1f);

        Assert.IsTrue(yesPressed);
        Assert.IsFalse(noPressed);
        
        // Compared with == so Unity's overloaded equality treats the destroyed view as null;
        // Assert.IsNull would see the still-living C# reference.
        Assert.IsTrue(multiusePopUpView == null);
    }
    
    /// <summary>
    /// Uses the same base as WhenOpened_ShowYesNoDialog_HasCorrectElementsVisibleAndTheyHaveTheCorrectData;
    /// After opening then programmatically triggers the NO button onto of the game object from the test prefab;
    /// asserts that the no callback was called and the yes one wasn't
    /// </summary>
    [UnityTest]
    public IEnumerator WhenNoButtonClicked_ShowYesNoDialog_ClosesAndCallsTheRightCallback()
    {
        yield return InitTestScene();
        yield return new WaitForSeconds(1f);
        
        bool yesPressed = false;
        bool noPressed = false;
        var popupService = container.Resolve<IPopupService>();
        popupService.ShowYesNoDialog(TestTitle, TestDescription, YesButtonText, NoButtonText, ()=>{ yesPressed = true;}, ()=>{ noPressed = true;}, showDontAskAgain:false, showIcon:true, showCloseCross:true);
        
        yield return new WaitForSeconds(1f);
        GetElements();

        BlueButton.onClick.Invoke();
        
        yield return new WaitForSeconds(1f);
        
        Assert.IsFalse(yesPressed);
        Assert.IsTrue(noPressed);
        
        Assert.IsTrue(multiusePopUpView == null);
    }
    
    /// <summary>
    /// Uses the same base as WhenOpened_ShowYesNoDialog_HasCorrectElementsVisibleAndTheyHaveTheCorrectData;
    /// After opening then programmatically triggers the close button onto of the game object from the test prefab;
    /// asserts that the close callback was called 
    /// </summary>
    [UnityTest]
    public IEnumerator WhenCloseClicked_ShowYesNoDialog_CallsCorrectCallbackAndCloses()
    {
        yield return InitTestScene();
        yield return new WaitForSeconds(1f);
        
        bool closePressed = false;
        var popupService = container.Resolve<IPopupService>();
        // No yes or no callbacks are passed here; only the PopupClosed event is checked.
        popupService.ShowYesNoDialog(TestTitle, TestDescription, YesButtonText, NoButtonText, showDontAskAgain:false, showIcon:true, showCloseCross:true);
        
        yield return new WaitForSeconds(1f);
        GetElements();

        // Subscribed after GetElements, because the view does not exist until the popup has
        // opened.
        multiusePopUpView.PopupClosed += (_) =>
        {
            closePressed = true;
        };

        CloseButton.onClick.Invoke();
        
        yield return new WaitForSeconds(1f);
       
        Assert.IsTrue(closePressed);
        Assert.IsTrue(multiusePopUpView == null);
    }
}

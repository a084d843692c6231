using System.Collections;
using Frame.Authentication;
using NUnit.Framework;
using UnityEngine;
using UnityEngine.TestTools;
using UnityEngine.UI;
using Zenject;

/// <summary>
/// Play-mode tests for login through the buttons in the TestLoginScreen scene.
/// </summary>
public class TestLoginUserService
{
    private bool loginFinished;
    private DiContainer container;
    private IUserService userService;
    private IUserModel userModel;
    
    private IEnumerator InitScene ()
    {
        AsyncOperation loading = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("TestLoginScreen");
        yield return new WaitUntil(() => loading.isDone);

        container = UnityEngine.Object.FindObjectOfType<SceneContext>().Container;
        // Gives the scene's installers time to run before services are resolved.
        yield return new WaitForSeconds(1f);
    }
    
    // All the login test have the same base, what changes is the button
    private IEnumerator TestLogin(string buttonName)
    {
        yield return InitScene();

        // Reset for each test, because the field lives on the test class instance.
        loginFinished = false;
        userService = container.Resolve<IUserService>();
        userService.LoginFinished += () =>
        {
            loginFinished = true;
        };
        
        userModel = container.Resolve<IUserModel>();
        
        // Whichever button name is passed is used; Find throws if the button is not active in the
        // scene.
        Button loginWithFacebook = GameObject.Find(buttonName).GetComponent<Button>();
        loginWithFacebook.onClick.Invoke();
        
        yield return new WaitForSeconds(0.5f);
        Assert.IsTrue(loginFinished);
    }
    
    /// <summary>
    /// This test will load this scene: Assets/_GameProject/Tests/Editor/TestLoginScreen;
    /// Then click on the Guestbutton from the test prefab onto the scene;
    /// Will assert that the login finish callback was called and the the userId of the user model will the correct guestId.
    /// </summary>
    [UnityTest]
    public IEnumerator TestLoginAsGuest()
    {
        yield return TestLogin("INT_GuestButton");
        Assert.AreEqual(userModel.User.Id, "GuestId");
    }
    
    /// <summary>
    /// This test will load this scene: Assets/_GameProject/Tests/Editor/TestLoginScreen;
    /// Then click on the Facebook login button from the test prefab onto the scene;
    /// Will assert that the login finish callback was called and the the userId of the user model will the correct facebookId.
    /// </summary>
    [UnityTest]
    public IEnumerator TestLoginAsFb()
    {
        yield return TestLogin("INT_FacebookButton");
        Assert.AreEqual(userModel.User.Id, "facebookId");
    }
}

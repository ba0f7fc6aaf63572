using System;
using UnityEngine;
using Xunit;
using static TestGame;

/// <summary>
/// The views: HKUIManager opens the login root and its default window from their prefab files and the window
/// table, and the window's wired buttons and server list act.
/// </summary>
public class ViewTests
{
    [Fact]
    public void TheLoginWindowOpensFromItsViewAndChoosesAServer()
    {
        // The server-list and notice requests go to a closed local port and fail at once: the window falls back
        // to the lists it ships with, as with no network.
        Offline(() =>
        {
            // In the login scene (an earlier test may have left the city loaded).
            Application.LoadLevel("HKScene_Login");
            EngineLoop.RunFrame(0.02f);
            MakeRoots();

            HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.NoGameUI);
            HKUILoginWindow login = HKUIManager.GetInstance().GetWindow<HKUILoginWindow>(HKUIDefine.WindowType.Login);
            Assert.True(login.IsOpen);
            for (int i = 0; i < 300 && (login.LastSelectServerName.text == "" || login.updateLabel.text == ""); i++)
            {
                System.Threading.Thread.Sleep(10);
                EngineLoop.RunFrame(0.02f);
            }
            HKServerInfo server = HKServerInfoManager.GetInstance().currServerInfo;
            Assert.Equal(server.name, login.LastSelectServerName.text);
            Assert.NotEqual("", login.updateLabel.text);
            Assert.True(login.loginServerWindow.activeInHierarchy);

            EventDelegate.Execute(login.transform.Find("loginServerWindow/selectServer").GetComponent<UIButton>().onClick);
            Assert.True(login.selectServerWindow.activeSelf);
            HKSelectServerItem item = Array.Find(login.serverList, s => s.gameObject.activeSelf);
            Assert.Equal(server.name, item.labelGroupName.text);
            UIEventListener.Get(item.gameObject).onClick(item.gameObject);
            Assert.False(login.selectServerWindow.activeSelf);
            Assert.Equal(item.currServerInfo.name, login.LastSelectServerName.text);
        });
    }
}

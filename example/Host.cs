// Does the engine's part for Program: builds each scene in code as the editor would have held it,
// runs Start and Update about 20 times a second, and hands each typed line to the button of that
// name.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public static class Host
{
    /// <summary>
    /// The current scene's components, scripts first.
    /// </summary>
    public static List<Component> lstParts = new List<Component>();

    public static void Main(string[] args)
    {
        Stopwatch swClock = Stopwatch.StartNew();
        LoadScene(args.Length > 0 ? int.Parse(args[0]) : 0);
        string sShown = null;
        Task<string> tLine = Task.Run(Console.ReadLine);
        while (!Application.bQuitAsked)
        {
            if (tLine.IsCompleted)
            {
                if (tLine.Result == null)
                {
                    break;
                }
                Click(tLine.Result.Trim());
                tLine = Task.Run(Console.ReadLine);
            }
            Frame((float)swClock.Elapsed.TotalSeconds);
            string sNow = Show();
            if (sNow != sShown)
            {
                Console.Write(sNow);
                sShown = sNow;
            }
            Thread.Sleep(50);
        }
    }

    /// <summary>
    /// Replaces the current scene with a new one and runs its scripts' Start.
    /// </summary>
    public static void LoadScene(int iScene)
    {
        SceneManager.iSceneAsked = -1;
        lstParts.Clear();
        if (iScene == 0)
        {
            AppEx06 app = Add<AppEx06>("AppEx06");
            app.sprNum = Sprites(20, i => (i % 2 == 0 ? "digit" : "used") + i / 2);
            app.btnNum = new Button[10];
            app.txtAnswer = Add<Text>("answer");
            app.txtTime = Add<Text>("time");
            app.txtCount = Add<Text>("count");
            app.txtSuccess = Add<Text>("success");
            app.txtN = Enumerable.Range(1, 4).Select(i => Add<Text>("slot" + i)).ToArray();
            app.txtR = Enumerable.Range(1, 10).Select(i => Add<Text>("row" + i)).ToArray();
            for (int i = 0; i < 10; i++)
            {
                int no = i;
                app.btnNum[i] = AddButton(i.ToString(), () => app.PressNum(no));
                app.btnNum[i].image.sprite = app.sprNum[i * 2];
            }
            app.btnBS = AddButton("BS", app.PressBS);
            app.btnSend = AddButton("Send", app.PressSend);
        }
        else if (iScene == 1)
        {
            AppEx07B app = Add<AppEx07B>("AppEx07B");
            app.spDeg = Sprites(4, i => "rank" + i);
            app.txtSuccess = Add<Text>("success");
            app.imgDeg = Add<Image>("rank");
            AddButton("Replay", app.Replay);
            AddButton("Exit", app.GameExit);
        }
        else
        {
            SpriteChange app = Add<SpriteChange>("SpriteChange");
            app.spSec = Sprites(60, i => "frame" + i);
            app.imgSec = Add<Image>("image");
            app.txtNum = Add<Text>("speed");
            app.btnA = AddButton("+", app.Inc);
            app.btnS = AddButton("-", app.Dec);
            app.iLowerBound = 1;
            app.iUpperBound = 5;
        }
        Call("Start");
    }

    /// <summary>
    /// Runs one frame at the given time, then builds the scene that it asked for, if any.
    /// </summary>
    public static void Frame(float fTime)
    {
        Time.time = fTime;
        Call("Update");
        if (SceneManager.iSceneAsked >= 0)
        {
            LoadScene(SceneManager.iSceneAsked);
        }
    }

    /// <summary>
    /// A click reaches a button only while it is shown and enabled.
    /// </summary>
    public static bool Click(string sName)
    {
        Button btn = Find<Button>(sName);
        if (btn == null || !btn.gameObject.activeSelf || !btn.enabled)
        {
            return false;
        }
        CatchAndLog(btn.onClick.Invoke);
        return true;
    }

    public static T Find<T>(string sName) where T : Component
    {
        return lstParts.OfType<T>().FirstOrDefault(c => c.gameObject.name == sName);
    }

    /// <summary>
    /// Each text, each image's sprite, then the buttons shown, with a * on those not enabled.
    /// </summary>
    public static string Show()
    {
        string sShown = "", sButtons = "buttons:";
        foreach (Component part in lstParts)
        {
            if (part is Text txt)
            {
                sShown += part.gameObject.name + ": " + txt.text + "\n";
            }
            else if (part is Image img)
            {
                sShown += part.gameObject.name + ": " + img.sprite?.name + "\n";
            }
            else if (part is Button btn && part.gameObject.activeSelf)
            {
                sButtons += " " + part.gameObject.name + (btn.image.sprite == null ? "" : "[" + btn.image.sprite.name + "]")
                    + (btn.enabled ? "" : "*");
            }
        }
        return sShown + sButtons + "\n\n";
    }

    private static T Add<T>(string sName) where T : Component, new()
    {
        T part = new GameObject(sName).AddComponent<T>();
        lstParts.Add(part);
        return part;
    }

    private static Sprite[] Sprites(int iCount, Func<int, string> name)
    {
        return Enumerable.Range(0, iCount).Select(i => new Sprite { name = name(i) }).ToArray();
    }

    private static Button AddButton(string sName, UnityAction call)
    {
        Button btn = Add<Button>(sName);
        btn.image = btn.gameObject.AddComponent<Image>();
        btn.onClick.AddListener(call);
        return btn;
    }

    private static void Call(string sMessage)
    {
        foreach (MonoBehaviour script in lstParts.OfType<MonoBehaviour>())
        {
            MethodInfo method = script.GetType().GetMethod(sMessage, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            CatchAndLog(() => method?.Invoke(script, null));
        }
    }

    /// <summary>
    /// An exception from a script is logged and the frame goes on, as in the engine.
    /// </summary>
    private static void CatchAndLog(Action act)
    {
        try
        {
            act();
        }
        catch (Exception ex)
        {
            Console.WriteLine((ex.InnerException ?? ex).Message);
        }
    }
}

/*
 * Builds the menu scene, then runs frames until boot has finished and HomeView is active,
 * returning 1 if that does not happen within 3600 frames. After 60 more frames it prints, for each
 * active child of the canvas, the names of its active children other than animation objects. It
 * then prints every non-empty Text in that screen's active subtree.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: builds the menu scene, runs frames until boot has shown HomeView, then prints what the
/// active views and dialogs show. The settings UNITY_RESOURCES, UNITY_PERSISTENT_DATA,
/// FIREBASE_REMOTE_CONFIG and FIREBASE_STORAGE are read by the stand-ins.
/// </summary>
public static class Program
{
    public static int Main()
    {
        MenuScene scene = new MenuScene();
        // 60 * 60 is a limit of 3600 frames.
        if (!Engine.RunUntil(() => scene.bootLoader.isInitDataCompleted && scene.home.gameObject.activeSelf, 60 * 60))
        {
            Console.Error.WriteLine("Boot did not reach HomeView.");
            return 1;
        }
        Engine.RunFrames(60);
        foreach (Transform screen in Children(scene.canvas.transform))
        {
            if (!screen.gameObject.activeSelf)
            {
                continue;
            }
            List<string> shown = new List<string>();
            foreach (Transform child in Children(screen))
            {
                // Animation children are left out, so only content objects are listed.
                if (child.gameObject.activeSelf && child.GetComponent<BaseViewAnimation>() == null && child.GetComponent<BaseDialogAnimation>() == null)
                {
                    shown.Add(child.name);
                }
            }
            Console.WriteLine(screen.name + " shows: " + string.Join(", ", shown));
            PrintTexts(screen.name, screen);
        }
        return 0;
    }

    /// <summary>
    /// Recurses only into active children, so text under a hidden branch is never printed. Newlines
    /// are flattened so each text prints on one line.
    /// </summary>
    private static void PrintTexts(string screen, Transform t)
    {
        Text text = t.GetComponent<Text>();
        if (text != null && text.text != "")
        {
            Console.WriteLine(screen + ": " + text.text.Replace("\n", " "));
        }
        foreach (Transform child in Children(t))
        {
            if (child.gameObject.activeSelf)
            {
                PrintTexts(screen, child);
            }
        }
    }

    private static IEnumerable<Transform> Children(Transform t)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            yield return t.GetChild(i);
        }
    }
}

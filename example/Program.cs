using System;
using UnityEngine;

/// <summary>
/// The start: builds one level, runs the frame loop at 50 frames a second and prints once a
/// second what the game shows. The countdown is short, so the level runs through its time-out.
/// </summary>
public static class Program
{
    public static void Main()
    {
        UIManager ui = Level.Build(5);
        var elevator = (Elevator)UnityEngine.Object.FindObjectOfType(typeof(Elevator));
        Transform fireBar = GameObject.Find("FireBar").transform;
        var pillar = (FirePillarUp)UnityEngine.Object.FindObjectOfType(typeof(FirePillarUp));
        var playerDie = ui.UIPlayerDie.GetComponent<UIPlayerDie>();
        for (int frame = 1; frame <= 50 * 8; frame++)
        {
            Host.Step(0.02f);
            if (frame % 50 != 0)
                continue;
            string phase = pillar.startFirePillar ? "start" : pillar.startFirePillarUp ? "up" : "end";
            Console.WriteLine($"{Time.time,4:F1}s  time {ui.TimeText.text}  elevator {(elevator == null ? "gone" : elevator.transform.position.ToString())}"
                + $"  fire ball {fireBar.GetChild(2).position}  pillar {phase}  lives {PersistentSingleton<GameManager>.Instance.Lifes}"
                + (playerDie.imageWhite.enabled ? "  death panel shown" : ""));
        }
    }
}

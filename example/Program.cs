/*
 * Runs a launcher, hands it args[0] as an update-check answer, then steps frames.
 */
using UnityEngine;

new GameObject("GameManager");
GameObject lLauncher = new GameObject("Launcher");
lLauncher.AddComponent<Launcher>();
GameObject.Frame(1);
lLauncher.SendMessage("CBCheckUpdateFinish", args[0]);
GameObject.Frame(1);
GameObject.Frame(1);

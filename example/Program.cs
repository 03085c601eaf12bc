using System;
using System.Linq;
using UnityEngine;

// The start: plays one level and the settings menu, doing the engine's part (scenes, frames,
// trigger events) and the player's (driving into each checkpoint, clicks). Arguments: the level
// and the taxi, as the level and vehicle selection screens set them; default 1 and 0.
ManagingScript.LevelLoaded = args.Length > 0 ? int.Parse(args[0]) : 1;
ManagingScript.VehicleNo = args.Length > 1 ? int.Parse(args[1]) : 0;

var level = new LevelScene();
Engine.Frame();
Console.WriteLine(level.levelText.text + ": " + level.detailText.text);
Console.WriteLine(level.taxi.name + " starts at " + level.taxi.transform.position);
LevelScene.Run(2.1f);
Console.WriteLine("banner shown: " + level.levelImage.activeSelf + ", AI cars out: " + level.cars.Count(c => c.activeSelf));

PassengerPick.IsPlaced = true;
LevelScene.Run(2.1f);
Console.WriteLine("passenger picked up: " + !level.passenger.activeSelf);
PassengerDrop.IsPlaced = true;
Engine.Frame();
Console.WriteLine("passenger walks from " + level.passenger.transform.position + " to the drop at " + level.drop.transform.position);
while (level.dropScreen.activeSelf && (level.passenger.transform.position - level.drop.transform.position).magnitude > 0.5f)
	Engine.Frame();
level.drop.gameObject.SendMessage("OnTriggerEnter", level.passenger.GetComponent<Collider>());
Console.WriteLine("passenger dropped, back at " + level.passenger.transform.position);

level.Drive(level.star);
Engine.Frame();
Console.WriteLine("star collected, earnings: " + TimeController.totalEarning);
while (!PointsController.isGameWin) {
	var checkpoint = level.ActiveCheckpoint();
	level.Drive(checkpoint);
	Engine.Frame();
	Console.WriteLine(checkpoint.name + " reached, checkpoints left: " + level.totalPoint.text);
	LevelScene.Run(4.1f); // the slow motion: 2 seconds at half speed
}
Console.WriteLine("level won, earnings: " + TimeController.totalEarning + ", amount saved: " + PlayerPrefs.GetInt("Amount", 0));
Console.WriteLine("end animation follows " + level.endAnimation.Player.name + ", scene loaded: " + Application.levelRequested);

var menu = new MenuScene();
Engine.Frame();
menu.settings.SoundClick(0);
menu.settings.OnControlClick(1);
menu.settings.LoadLevelNum(2);
LevelScene.Run(1.1f);
Console.WriteLine("settings saved: sound " + PlayerPrefs.GetInt("Sound", 1) + ", control " + PlayerPrefs.GetInt("Control", 0) + "; scene loaded: " + Application.levelRequested);

// The start: does the engine's part for the game's scripts and plays through one level as a
// player would. The host's own lines start with "host:"; every other line is the game's log.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// Set before the first load, because a load only empties the scene and calls this builder; with no
// builder the loaded scene would stay empty.
Host.sceneBuilder = name =>
{
    Debug.Log("host: scene " + name);
    Scenes.Build(name);
};

// Host.Frame runs a pending scene load before it runs Awake, Start and Update, so the home
// screen's labels are filled only after the next line.
Application.LoadLevel("HomeScene");
Host.Frame();
Debug.Log("host: home screen shows score " + GameObject.Find("lblScore").GetComponent<Text>().text + ", sound " + (AudioListener.volume == 0 ? "off" : "on"));
Debug.Log("host: tap the sound button");
GameObject.Find("HomeManager").GetComponent<HomeManagerScript>().btnVolumeClicked();
Debug.Log("host: sound " + (AudioListener.volume == 0 ? "off" : "on") + ", button shows " + GameObject.Find("btnVolume").GetComponent<Image>().sprite.name);

Debug.Log("host: tap Play");
GameObject.Find("HomeManager").GetComponent<HomeManagerScript>().btnPlayClicked();
Host.Frame();

Debug.Log("host: tap level 1 on the grid");
// The grid buttons are named by their level number, so selecting "1" before the click handler
// stands for a tap on level 1's button.
EventSystem.current.currentSelectedGameObject = GameObject.Find("1");
GameObject.Find("LevelScreenManager").GetComponent<LevelScreenManagerScript>().btnLevelClicked();
Host.Frame();

Debug.Log("host: swipe across the box");
// In world points: the box spans x -1 to 1 and y 0 to 2, so a line at y 1 crosses its middle;
// three frames run (press, drag, release).
Host.Swipe(new Vector2(-3, 1), new Vector2(3, 1));
GameObject[] pieces = GameObject.FindGameObjectsWithTag("sliceObject");
Debug.Log("host: pieces " + string.Join(", ", pieces.Select(piece => piece.name)));

// The piece with the lowest collider centre is the one below the cut, nearest the target at y -3.
GameObject falling = pieces.OrderBy(piece => piece.GetComponent<PolygonCollider2D>().bounds.center.y).First();
Host.Frame(10);
Debug.Log("host: " + falling.name + " falls onto the target");
GameObject target = GameObject.Find("target");
// No physics runs, so the landing is delivered by hand: the Collision2D carries the piece as the
// hitter and the target's circle collider as its contact.
target.SendMessage("OnCollisionEnter2D", new Collision2D(falling, target.GetComponent<CircleCollider2D>()));
// 30 frames of 0.02 s make 0.6 s, longer than the 0.5 s hit sound that Scenes.Target gives the
// target.
Host.Frame(30);
Debug.Log("host: saved level " + SaveLoad.LoadGameLevel() + ", score " + SaveLoad.LoadGameScore());

Debug.Log("host: tap Next");
GameObject.Find("LevelManager").GetComponent<SceneControlManager>().btnNextLevelClicked(SceneControlManager.currentLevel);
Host.Frame();
Debug.Log("host: done, " + Application.loadedLevelName + " is loaded");

// The main scene: the objects Unity's scene file would hold, created in the order their Awakes need.
using UnityEngine;

public static class MainScene
{
	/// <summary>
	/// The names the UI scripts look up with UI.GetToolkitWithName, e.g. ToastUI uses the toast
	/// toolkit; ScreenText lists a toolkit's elements only while its renderer is enabled.
	/// </summary>
	public static readonly string[] Toolkits = {
		"In Game Toolkit", "Game Menu Toolkit", "Main Menu Toolkit",
		"Level Select Page 1 Toolkit", "Level Select Page 1 Cover Toolkit", "Level Select Page 1 Text Toolkit",
		"Level Select Page 2 Toolkit", "Level Select Page 2 Cover Toolkit", "Level Select Page 2 Text Toolkit",
		"Level Select Page 3 Toolkit", "Level Select Page 3 Cover Toolkit", "Level Select Page 3 Text Toolkit",
		"Level Select Page 4 Toolkit", "Level Select Page 4 Cover Toolkit", "Level Select Page 4 Text Toolkit",
		"Level Editor Toolkit", "Level Editor Text Toolkit", "Toast Toolkit" };

	// Empties the scene, then builds it on that data folder (saved levels and settings)
	public static void Build(string dataFolder, int screenWidth = 960, int screenHeight = 640)
	{
		// Comes first so the objects created below belong to the new scene and the screen size is
		// set before the cameras read their pixel sizes.
		Player.NewScene(dataFolder, screenWidth, screenHeight);

		GameObject mainCamera = new GameObject("Main Camera");
		mainCamera.tag = "MainCamera";
		// Turned 90 degrees about x, so it looks straight down and world x and z become the
		// screen's axes.
		mainCamera.transform.position = new Vector3(75f, 10f, CameraScript.MAX_CAMERA_SIZE);
		mainCamera.transform.eulerAngles = new Vector3(90f, 0f, 0f);
		mainCamera.AddComponent<Camera>().orthographicSize = CameraScript.MAX_CAMERA_SIZE;
		mainCamera.AddComponent<Rigidbody>().drag = 2f;
		mainCamera.AddComponent<CameraScript>();

		// the background layer in UI pixel space
		Camera uiCamera = new GameObject("UICamera 1").AddComponent<Camera>();
		// Half the screen height, centred on (width/2, -height/2), so this camera sees UI pixel
		// space, where positions are stored as (x, -y).
		uiCamera.orthographicSize = Camera.main.pixelHeight / 2f;
		uiCamera.transform.position = new Vector3(Camera.main.pixelWidth / 2f, -Camera.main.pixelHeight / 2f, -20f);

		AudioSource music = new GameObject("Background Music").AddComponent<AudioSource>();
		music.loop = true;
		// the scene's clip plays on awake
		music.clip = Resources.Load("Timeloop", typeof(AudioClip)) as AudioClip;
		music.Play();

		// Each toolkit is a child of UI with a MeshRenderer and a UIToolkit.
		GameObject ui = new GameObject("UI");
		foreach (string name in Toolkits)
		{
			GameObject toolkit = new GameObject(name);
			toolkit.transform.parent = ui.transform;
			toolkit.AddComponent<MeshRenderer>();
			toolkit.AddComponent<UIToolkit>();
		}

		GameObject managers = new GameObject("Managers");
		managers.AddComponent<ObjectPools>();
		managers.AddComponent<NodeManager>();
		managers.AddComponent<NodeConnectionManager>();
		managers.AddComponent<ChargerManager>();
		managers.AddComponent<PredatorManager>();
		managers.AddComponent<ParticleEffectsPool>();
		managers.AddComponent<FloatingTextPool>();
		managers.AddComponent<ImageParticlePool>();
		managers.AddComponent<LevelConstructor>();
		managers.AddComponent<TouchManager>();
		managers.AddComponent<LevelEditorSelectionManager>();
		managers.AddComponent<AndroidSettings>();
		managers.AddComponent<SquareNodeDirectionIndicatorRotater>().squareNodeDirectionIndicatorMaterial =
			Resources.Load("Square Node Direction Indicator", typeof(Material)) as Material;

		// Added after the toolkits exist, because Awakes such as ToastUI's look their toolkit up
		// by name.
		GameObject scripts = new GameObject("UI Scripts");
		scripts.AddComponent<HintUI>();
		scripts.AddComponent<ConnectionDistanceUI>();
		scripts.AddComponent<ToastUI>();
		scripts.AddComponent<GameMenuUI>();
		scripts.AddComponent<LevelSelectorUI>();
		scripts.AddComponent<LevelEditorUI>();
		// its Awake builds the main menu and the level behind it
		scripts.AddComponent<MainMenuUI>();
	}
}

/*
 * turns the first touch on screen into press, drag and release events each frame and routes them
 * either to the level editor's selection manager or to the TouchListener under the finger during
 * play. Update picks the mode, and fingerIsDown carries the press state between frames so that a
 * press fires once and is followed by drags and one release. In both modes a press casts a ray
 * straight down from height 10 at the touch's world point and keeps the nearest hit. The static
 * helpers turn pixels into 0 to 1 screen fractions and then into the 150 by 100 game grid, taking
 * account of the bezel margins, the camera offset and the zoom.
 */
using UnityEngine;

public class TouchManager : MonoBehaviour
{
	public bool testTouches = false;
	public GameObject testTouchObject;



	private bool fingerIsDown = false;
	private bool lastUpdateInEditor = false;

	private static Vector2 lastTouchPosition;

	private static Vector2 lastRequestedScreenTouchPosition;



	private LayerMask touchLayer;
	private LayerMask editorTouchLayer;
	private RaycastHit[] hits;



	//game variables
	private TouchListener touchListener;



	//level editor variables
	private LevelEditorUI.EditorTool placingTool;
	private LevelEditorUI.EditorTool selectedItem;
	private bool touchDownOnDragableObject;
	private Vector2 baseSelectedItemPosition;
	private bool selectedItemDislodged = false;
	private Node placingNode;
	private ChargeNode placingChargeNode;
	private TeleportNode placingTeleportNode;
	private ClampNode placingClampNode;
	private PositiveCharger placingPositiveCharger;
	private NegativeCharger placingNegativeCharger;
	private Charge placingCharge;
	private NodeConnection placingNodeConnection;



	private void Awake()
	{
		// adding two masks works like a bitwise OR only when they share no bits.
		touchLayer = NodeManager.nodeLayer + NodeConnectionManager.nodeConnectionsLayer;

		// one-bit mask from the layer index; layer 8 gives 256.
		editorTouchLayer = (LayerMask)Mathf.RoundToInt(Mathf.Pow(2f, LayerMask.NameToLayer("Editor")));

		if(testTouches && testTouchObject != null)
		{
			// the field now points at a hidden scene copy, which is the object moved around as a
			// touch marker.
			testTouchObject = Object.Instantiate(testTouchObject) as GameObject;
			testTouchObject.SetActive(false);
		}
	}

	private void Update()
	{
		//a press seen while playing is not ended in the editor, nor the other way round
		bool inEditor = LevelEditorUI.IsInLevelEditor() && !LevelEditorUI.IsPlaytesting();
		// for example, a finger held while playtesting starts flips inEditor from true to false,
		// so fingerIsDown resets and the next held frame counts as a new press in game mode.
		fingerIsDown = fingerIsDown && lastUpdateInEditor == inEditor;
		lastUpdateInEditor = inEditor;

		// playtesting inside the editor counts as game mode, and while the main menu is open
		// neither mode runs.
		if(LevelEditorUI.IsInLevelEditor() && !LevelEditorUI.IsPlaytesting())
		{
			EditorUpdate();
		}
		else if(!MainMenuUI.GetIsInMenu())
		{
			GameUpdate();
		}

		lastTouchPosition = GetTouchPositionConvertedToWorldSpace();
	}

	private void EditorUpdate()
	{
		// while the editor menu or toolkit is open, touches are ignored and fingerIsDown keeps its
		// value.
		if(LevelEditorUI.IsMenuOpen() || LevelEditorUI.IsToolkitOpen())
		{
			return;
		}


		Vector2 touchPosition = GetTouchPositionConvertedToWorldSpace();

		if(fingerIsDown == false)
		{
			if(IsTouching())
			{
				//finger is pressed down
				fingerIsDown = true;

				if(testTouches && testTouchObject != null)
				{
					testTouchObject.transform.position = new Vector3(touchPosition.x, 9f, touchPosition.y);
					testTouchObject.SetActive(true);
				}

				if(LevelEditorSelectionManager.IsTouchIntercepted() == false)
				{
					// any tool other than Select is passed to the selection manager with no
					// object, and no raycast is made.
					if(LevelEditorUI.GetCurrentTool() != LevelEditorUI.EditorTool.Select)
					{
						LevelEditorSelectionManager.SetSelectedObject(LevelEditorUI.GetCurrentTool(), null);
					}
					else
					{
						Vector3 rayPosition = new Vector3(touchPosition.x, 10f, touchPosition.y);
						RaycastHit closestHit = new RaycastHit();
						// the ray starts at height 10 and is 10 long, so real hits have distances
						// from 0 to 10; the starting value of 100 means no hit, and the <= 10 test
						// below filters it out.
						closestHit.distance = 100f;

						hits = Physics.RaycastAll(rayPosition, Vector3.down, 10f, editorTouchLayer);

						// RaycastAll returns hits in no set order, so the nearest is found by
						// scanning.
						foreach(RaycastHit hit in hits)
						{
							if(hit.distance < closestHit.distance)
							{
								closestHit = hit;
							}
						}

						if(closestHit.distance <= 10f)
						{
							// each tag maps to one editor tool; a hit whose tag is not listed
							// changes no selection.
							switch(closestHit.collider.tag)
							{
								case "Node Connection":
									LevelEditorSelectionManager.SetSelectedObject(LevelEditorUI.EditorTool.NodeConnection, closestHit.collider.gameObject);
									break;
								case "Charge":
									LevelEditorSelectionManager.SetSelectedObject(LevelEditorUI.EditorTool.Charge, closestHit.collider.gameObject);
									break;
								case "Node":
									LevelEditorSelectionManager.SetSelectedObject(LevelEditorUI.EditorTool.Node, closestHit.collider.gameObject);
									break;
								case "Charge Node":
									LevelEditorSelectionManager.SetSelectedObject(LevelEditorUI.EditorTool.ChargeNode, closestHit.collider.gameObject);
									break;
								case "Teleport Node":
									LevelEditorSelectionManager.SetSelectedObject(LevelEditorUI.EditorTool.TeleportNode, closestHit.collider.gameObject);
									break;
								case "Clamp Node":
									LevelEditorSelectionManager.SetSelectedObject(LevelEditorUI.EditorTool.ClampNode, closestHit.collider.gameObject);
									break;
								case "Polymorph Node":
									LevelEditorSelectionManager.SetSelectedObject(LevelEditorUI.EditorTool.PolymorphNode, closestHit.collider.gameObject);
									break;
								case "Positive Charger":
									LevelEditorSelectionManager.SetSelectedObject(LevelEditorUI.EditorTool.PositiveCharger, closestHit.collider.gameObject);
									break;
								case "Negative Charger":
									LevelEditorSelectionManager.SetSelectedObject(LevelEditorUI.EditorTool.NegativeCharger, closestHit.collider.gameObject);
									break;
								case "Predator":
									LevelEditorSelectionManager.SetSelectedObject(LevelEditorUI.EditorTool.Predator, closestHit.collider.gameObject);
									break;
							}
						}
						else
						{
							// a press on empty space passes the Select tool with no object.
							LevelEditorSelectionManager.SetSelectedObject(LevelEditorUI.EditorTool.Select, null);
						}
					}
				}

				// the selection manager gets OnTouchDown for every new press, intercepted or not,
				// after any selection change above.
				LevelEditorSelectionManager.instance.OnTouchDown(touchPosition);
			}
		}
		else
		{
			if(testTouches && testTouchObject != null)
			{
				testTouchObject.transform.position = new Vector3(touchPosition.x, 9f, touchPosition.y);
			}
			
			if(IsTouching() == false)
			{
				if(testTouchObject != null)
				{
					testTouchObject.SetActive(false);
				}

				//finger is released
				fingerIsDown = false;

				// the release position comes from GetScreenTouchPosition, which falls back to the
				// last fraction recorded while touching, so in practice this is where the finger
				// left.
				LevelEditorSelectionManager.instance.OnTouchUp(touchPosition);
			}
			else
			{
				LevelEditorSelectionManager.instance.OnTouchDrag(touchPosition);
			}
		}
	}

	private void GameUpdate()
	{
		// while the game is inactive or its menu is open, touches are ignored and fingerIsDown
		// keeps its value.
		if(GameTracker.GetGameIsActive() == false || GameMenuUI.IsInMenu())
		{
			return;
		}


		Vector2 touchPosition = GetTouchPositionConvertedToWorldSpace();

		if(fingerIsDown == false)
		{
			if(IsTouching())
			{
				//finger is pressed down
				fingerIsDown = true;

				Vector3 rayPosition = new Vector3(touchPosition.x, 10f, touchPosition.y);
				RaycastHit closestHit = new RaycastHit();
				closestHit.distance = 100f;

				hits = Physics.RaycastAll(rayPosition, Vector3.down, 10f, touchLayer);

				foreach(RaycastHit hit in hits)
				{
					if(hit.distance < closestHit.distance)
					{
						closestHit = hit;
					}
				}

				if(closestHit.distance <= 10f)
				{
					// the hit object must carry a TouchListener, or the next call throws; after
					// the listener gets the press, the camera is told the touch is taken.
					touchListener = closestHit.collider.gameObject.GetComponent<TouchListener>();
					touchListener.OnTouchDown(touchPosition);
					CameraScript.InterceptTouch();
				}

				if(testTouches && testTouchObject != null)
				{
					testTouchObject.transform.position = new Vector3(touchPosition.x, 9f, touchPosition.y);
					testTouchObject.SetActive(true);
				}
			}
		}
		else
		{
			if(testTouches && testTouchObject != null)
			{
				testTouchObject.transform.position = new Vector3(touchPosition.x, 9f, touchPosition.y);
			}


			bool touchIsUp = (IsTouching() == false);

			if(touchIsUp)
			{
				//finger is released
				fingerIsDown = false;

				if(testTouchObject != null)
				{
					testTouchObject.SetActive(false);
				}

				if(touchListener != null)
				{
					touchListener.OnTouchUp(touchPosition);
					// cleared so that a later press that hits nothing does not drag or release the
					// old listener.
					touchListener = null;
				}
			}
			else if(touchListener != null)
			{
				touchListener.OnTouchDrag(touchPosition);
			}
		}
	}

	//checks if finger is pressed down onto the screen
	public static bool IsTouching()
	{
		// only the first touch counts; a touch in its Canceled or Ended phase, or outside the
		// bezel margins, counts as no touch, which ends a press.
		return (Input.touchCount > 0 && Input.touches[0].phase != TouchPhase.Canceled && Input.touches[0].phase != TouchPhase.Ended && TouchIsInBounds(Input.touches[0].position));
	}

	private static bool TouchIsInBounds(Vector2 touchPosition)
	{
		// clamping changes the vector only when a coordinate lies outside the margins, so equality
		// means inside, edges included; with width 1000 and a 40 pixel bezel, x 30 clamps to 40
		// and is out of bounds.
		Vector2 clampedToScreenTouchPosition = new Vector2(Mathf.Clamp(touchPosition.x, CameraScript.widthBezzelPixels, Screen.width - CameraScript.widthBezzelPixels), Mathf.Clamp(touchPosition.y, CameraScript.heightBezzelPixels, Screen.height - CameraScript.heightBezzelPixels));
		return (clampedToScreenTouchPosition == touchPosition);
	}

	//converts the touch coordinates on the screen to a 0-1 value, where <0, 0> is the bottom left corner of the screen and <1, 1> is the top right corner
	public static Vector2 GetScreenTouchPosition()
	{
		if(IsTouching())
		{
			// pixels divided by the screen size; on a 1000 by 500 screen, pixel (250, 400) becomes
			// (0.25, 0.8).
			lastRequestedScreenTouchPosition = new Vector2(Input.touches[0].position.x / Screen.width, Input.touches[0].position.y / Screen.height);

			return lastRequestedScreenTouchPosition;
		}

		// with no touch this returns the last fraction seen, which is (0, 0) before the first
		// touch.
		return lastRequestedScreenTouchPosition;
	}

	//converts the touch coordinates on the screen into the corresponding position on the game grid (150x100)
	public static Vector2 GetTouchPositionConvertedToWorldSpace()
	{
		Vector2 convertedTouchPosition = GetScreenTouchPosition();
		// cuts off the bezel margin on each side and stretches the rest back to 0 to 1; with
		// widthBezzel 0.1, x 0.1 maps to 0, 0.5 stays 0.5 and 0.9 maps to 1.
		convertedTouchPosition.x = (convertedTouchPosition.x - CameraScript.widthBezzel) / (1f - CameraScript.widthBezzel * 2f);
		convertedTouchPosition.y = (convertedTouchPosition.y - CameraScript.heightBezzel) / (1f - CameraScript.heightBezzel * 2f);
		// scales to the 150 by 100 grid, multiplies by the zoom ratio and adds the camera offset;
		// x 0.5 at zoom 1 with offset 0 gives 75.
		return CameraScript.GetCameraDisposition() + new Vector2(convertedTouchPosition.x * 150f, convertedTouchPosition.y * 100f) * CameraScript.GetCameraZoomRatio();
	}

	public static Vector2 GetTouchPositionConvertedToScreenSpace()
	{
		Vector2 convertedTouchPosition = GetScreenTouchPosition();
		convertedTouchPosition.x = (convertedTouchPosition.x - CameraScript.widthBezzel) / (1f - CameraScript.widthBezzel * 2f);
		convertedTouchPosition.y = (convertedTouchPosition.y - CameraScript.heightBezzel) / (1f - CameraScript.heightBezzel * 2f);
		// same bezel mapping, but with no camera offset or zoom, so the result stays fixed to the
		// visible 150 by 100 frame wherever the camera is.
		return new Vector2(convertedTouchPosition.x * 150f, convertedTouchPosition.y * 100f);
	}
}

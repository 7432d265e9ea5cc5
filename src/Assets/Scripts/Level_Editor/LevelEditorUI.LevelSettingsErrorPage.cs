/*
 * Runs the level editor's settings error page. It fades the page in with only the rows whose error
 * flags are set, fades every row out, and handles the quickfix buttons for two errors. Touch-down
 * handlers play a click and invert a button's colours. Touch-up handlers restore the colours, map
 * the touch into pixels and hit-test the sender, so an action runs only when the touch ends over
 * the button. Each handler first checks the shared flags levelsettingsOpen, keyboardOpen and
 * levelSettingsErrorsPageOpen, and the quickfixes also check their own error flag. The return
 * button fades this page out and fades the main settings page in after a 0.5 second delay.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

public partial class LevelEditorUI : MonoBehaviour {

    #region Button Callbacks

    /// <summary>
    /// Touch-up for the unpaired teleport quickfix. If the touch ends on the button, it replaces
    /// every teleport node that has no partner with a plain pooled Node in the same place, with the
    /// same links and actor references, then fades out this error's row.
    /// </summary>
    public void OnTouchUpLevelSettingsErrorPage_UnpairedTeleportNodeQuickfix(UISlice9 sender)
    {
        // Touches are ignored while settings are closed, the keyboard is up, the error page is
        // closed or no unpaired teleport error is flagged, so a stray press cannot edit the level.
        if (!levelsettingsOpen || keyboardOpen || !levelSettingsErrorsPageOpen || !unpairedTeleportNodeError)
        {
            return;
        }
        SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
        options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfix.SetCenterColor(Color.white);
        options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfixText.setColorForAllLetters(Color.black);
        Vector2 pos = TouchManager.GetTouchPositionConvertedToScreenSpace();
        // The touch position is treated as a 150-wide by 100-high space with y running down, and
        // is scaled to camera pixels with y flipped. For example, (75, 25) on a 1920x1080 camera
        // gives (0.5 * 1920, 0.75 * 1080) = (960, 810).
        pos = new Vector2((pos.x / 150.0f) * Camera.main.pixelWidth, ((100 - pos.y) / 100.0f) * Camera.main.pixelHeight);
        if (sender.hitTest(pos))
        {
            // The three lists are fetched once, before any node is replaced. The actor lists are
            // rescanned for each unpaired node found.
            List<TeleportNode> teleportNodes = NodeManager.GetAllNodesOfType<TeleportNode>();
            List<Charger> chargers = ChargerManager.GetAllChargers_List();
            List<Predator> predators = PredatorManager.GetAllPredators_List();
            foreach (TeleportNode node in teleportNodes)
            {
                // A teleport node with no partner counts as an error and is rebuilt. Nodes that
                // have a partner are left as they are.
                if (node.GetTeleportNode() == null)
                {
                    //error node!
                    List<Charger> referencingChargers = new List<Charger>();
                    List<Predator> referencingPredators = new List<Predator>();

                    // Actors whose starting target is this node are collected now, so they can be
                    // pointed at the replacement once this node is gone.
                    foreach (Charger charger in chargers)
                    {
                        if (charger.GetInitialTargetNode() == node)
                        {
                            referencingChargers.Add(charger);
                        }
                    }
                    foreach (Predator predator in predators)
                    {
                        if (predator.GetInitialTargetNode() == node)
                        {
                            referencingPredators.Add(predator);
                        }
                    }
                    // Each link is recorded as its far-end node and permanent flag before the node
                    // is decommissioned. This lets the same set of links be rebuilt on the new
                    // node.
                    List<NodeConnection> connections = node.GetConnections();
                    Node[] connectedNodes = new Node[connections.Count];
                    bool[] connectedPermas = new bool[connections.Count];
                    for (int a = 0; a < connections.Count; ++a)
                    {
                        connectedNodes[a] = connections[a].GetOtherNode(node);
                        connectedPermas[a] = connections[a].GetPermanentConnection();
                    }
                    // An actor starting on this node has its target saved and then cleared. The
                    // target is restored after the actor is moved to the new node, so its
                    // direction survives the swap.
                    Charger initCharger = node.GetInitialCharger();
                    Node initChargerTarget = null;
                    if (initCharger != null)
                    {
                        initChargerTarget = initCharger.GetInitialTargetNode();
                        initCharger.SetInitialTargetNode(null);
                    }
                    Predator initPredator = node.GetInitialPredator();
                    Node initPredatorTarget = null;
                    if (initPredator != null)
                    {
                        initPredatorTarget = initPredator.GetInitialTargetNode();
                        initPredator.SetInitialTargetNode(null);
                    }
                    // Only position, rotation direction and shape are copied to the replacement.
                    // Nothing teleport-specific is carried over, which is what turns the node into
                    // a plain one.
                    Vector2 nodePosition = node.GetPosition_Vector2();
                    ClockDirection nodeDirection = node.GetRotationDirection();
                    Shape nodeShape = node.GetNodeShape();
                    // The node's links to its starting actors are cleared before
                    // DecommissionObject, so the old node keeps no actor references.
                    node.SetInitialCharger(null);
                    node.SetInitialPredator(null);
                    node.DecommissionObject();
                    // The replacement comes from the editor object pool, and its state is set
                    // field by field from the values saved above.
                    Node newNode = ObjectPools.GetPoolObject_Editor<Node>();
                    newNode.SetPosition(nodePosition);
                    newNode.SetNodeShape(nodeShape);
                    newNode.SetRotationDirection(nodeDirection);
                    for (int a = 0; a < connectedNodes.Length; ++a)
                    {
                        // One new pooled connection is made for each recorded link, joining the
                        // new node to the same far end with the same permanent flag. A node with
                        // no links gets none.
                        NodeConnection newConnect = ObjectPools.GetPoolObject_Editor<NodeConnection>();
                        newConnect.InitializeNodeConnection(newNode, connectedNodes[a], connectedPermas[a]);
                    }
                    if (initCharger != null)
                    {
                        // The actor is moved onto the new node first. Its saved target is put back
                        // only if it had one, so an actor that had no direction still has none.
                        initCharger.SetInitialNode(newNode);
                        if (initChargerTarget != null)
                        {
                            initCharger.SetInitialTargetNode(initChargerTarget);
                        }
                    }
                    if (initPredator != null)
                    {
                        initPredator.SetInitialNode(newNode);
                        if (initPredatorTarget != null)
                        {
                            initPredator.SetInitialTargetNode(initPredatorTarget);
                        }
                    }
                    // Actors that targeted the old node now target the replacement. This runs
                    // after the restore above, so an actor that starts on the node and whose saved
                    // target was the node itself ends up targeting newNode.
                    foreach (Charger charger in referencingChargers)
                    {
                        charger.SetInitialTargetNode(newNode);
                    }
                    foreach (Predator predator in referencingPredators)
                    {
                        predator.SetInitialTargetNode(newNode);
                    }
                }
            }
            // After every unpaired node is rebuilt, the error row fades out over 0.5 seconds. Each
            // element is hidden only in onComplete, so it stays drawn while it fades.
            options_LevelSettingsErrorPage_UnpairedTeleportNodeName.alphaTo(0.5f, 0, Easing.Exponential.easeOut).onComplete = () =>
            {
                options_LevelSettingsErrorPage_UnpairedTeleportNodeName.hidden = true;
            };
            options_LevelSettingsErrorPage_UnpairedTeleportNodeDescription.alphaTo(0.5f, 0, Easing.Exponential.easeOut).onComplete = () =>
            {
                options_LevelSettingsErrorPage_UnpairedTeleportNodeDescription.hidden = true;
            };
            options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfix.alphaTo(0.5f, 0, Easing.Exponential.easeOut).onComplete = () =>
            {
                options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfix.hidden = true;
            };
            options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfixText.alphaTo(0.5f, 0, Easing.Exponential.easeOut).onComplete = () =>
            {
                options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfixText.hidden = true;
            };
        }
    }

    /// <summary>
    /// Touch-down for the initial-direction quickfix. It only gives pressed feedback: a down click,
    /// a black centre and white text. No hit test is done until touch-up.
    /// </summary>
    public void OnTouchDownLevelSettingsErrorPage_NoActorInitialDirectionQuickfix(UISlice9 sender)
    {
        if (!levelsettingsOpen || keyboardOpen || !levelSettingsErrorsPageOpen || !noActorDirectionError)
        {
            return;
        }
        SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
        options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfix.SetCenterColor(Color.black);
        options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfixText.setColorForAllLetters(Color.white);
    }

    /// <summary>
    /// Touch-up for the initial-direction quickfix. If the touch ends on the button, each charger
    /// or predator without a starting target is pointed along a random connection from its starting
    /// node.
    /// </summary>
    public void OnTouchUpLevelSettingsErrorPage_NoActorInitialDirectionQuickfix(UISlice9 sender)
    {
        if (!levelsettingsOpen || keyboardOpen || !levelSettingsErrorsPageOpen || !noActorDirectionError)
        {
            return;
        }
        SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
        options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfix.SetCenterColor(Color.white);
        options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfixText.setColorForAllLetters(Color.black);
        Vector2 pos = TouchManager.GetTouchPositionConvertedToScreenSpace();
        // Maps the touch into camera pixels the same way as the other touch-up handlers.
        pos = new Vector2((pos.x / 150.0f) * Camera.main.pixelWidth, ((100 - pos.y) / 100.0f) * Camera.main.pixelHeight);
        if (sender.hitTest(pos))
        {
            List<Charger> chargers = ChargerManager.GetAllChargers_List();
            List<Predator> predators = PredatorManager.GetAllPredators_List();
            // allFixed stays true unless some actor with no target starts on a node that has no
            // connections, since such an actor has no neighbour to aim at.
            bool allFixed = true;
            foreach (Charger charger in chargers)
            {
                // Actors that already have a target are skipped, so pressing the quickfix again
                // never changes a direction already chosen.
                if (charger.GetInitialTargetNode() == null)
                {
                    List<NodeConnection> connections = charger.GetInitialNode().GetConnections();
                    if (connections.Count > 0)
                    {
                        // The integer overload of Random.Range leaves out its upper bound, so with
                        // 3 connections the index is 0, 1 or 2. The target is the far end of the
                        // chosen connection as seen from the starting node.
                        charger.SetInitialTargetNode(connections[UnityEngine.Random.Range(0, connections.Count)].GetOtherNode(charger.GetInitialNode()));
                    }
                    else
                    {
                        allFixed = false;
                    }
                }
            }
            foreach (Predator predator in predators)
            {
                // Predators follow the same rule as chargers: the first null target gets a random
                // neighbour, and a node with no links marks the fix as incomplete.
                if (predator.GetInitialTargetNode() == null)
                {
                    List<NodeConnection> connections = predator.GetInitialNode().GetConnections();
                    if (connections.Count > 0)
                    {
                        predator.SetInitialTargetNode(connections[UnityEngine.Random.Range(0, connections.Count)].GetOtherNode(predator.GetInitialNode()));
                    }
                    else
                    {
                        allFixed = false;
                    }
                }
            }
            // Any actor that could be fixed keeps its new target even when others fail. On a
            // partial result a 5-second toast tells the user to finish by hand and the error row
            // stays visible. Only a full fix fades the row out.
            if (!allFixed)
            {
                ToastUI.AddToast("Unable to resolve error; You will need to manually assign initial directions for some Actors", "unresolved actor initial direction quickfix", 5f, ToastUI.ToastPosition.Left, ToastUI.ToastImpact.Normal);
            }
            else
            {
                // The four elements of this error's row fade to alpha 0 over 0.5 seconds, and each
                // is hidden once its own fade finishes.
                options_LevelSettingsErrorPage_NoActorInitialDirectionName.alphaTo(0.5f, 0, Easing.Exponential.easeOut).onComplete = () =>
                {
                    options_LevelSettingsErrorPage_NoActorInitialDirectionName.hidden = true;
                };
                options_LevelSettingsErrorPage_NoActorInitialDirectionDescription.alphaTo(0.5f, 0, Easing.Exponential.easeOut).onComplete = () =>
                {
                    options_LevelSettingsErrorPage_NoActorInitialDirectionDescription.hidden = true;
                };
                options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfix.alphaTo(0.5f, 0, Easing.Exponential.easeOut).onComplete = () =>
                {
                    options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfix.hidden = true;
                };
                options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfixText.alphaTo(0.5f, 0, Easing.Exponential.easeOut).onComplete = () =>
                {
                    options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfixText.hidden = true;
                };
            }
        }
    }

    /// <summary>
    /// Touch-down for the return button. It plays the down click and inverts the button's colours
    /// while it is held.
    /// </summary>
    public void OnTouchDownLevelSettingsReturnToSettings(UISlice9 sender)
    {
        if (!levelsettingsOpen || keyboardOpen || !levelSettingsErrorsPageOpen)
        {
            return;
        }
        SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
        options_LevelSettingsErrorPageReturnButton.SetCenterColor(Color.black);
        options_LevelSettingsErrorPageReturnButtonText.setColorForAllLetters(Color.white);
    }

    /// <summary>
    /// Touch-up for the return button. When the touch ends over the button, this page fades out and
    /// the main settings page fades in after 0.5 seconds. That matches the length of the fade-out,
    /// so the two pages do not overlap.
    /// </summary>
    public void OnTouchUpLevelSettingsReturnToSettings(UISlice9 sender)
    {
        if (!levelsettingsOpen || keyboardOpen || !levelSettingsErrorsPageOpen)
        {
            return;
        }
        SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
        options_LevelSettingsErrorPageReturnButton.SetCenterColor(Color.white);
        options_LevelSettingsErrorPageReturnButtonText.setColorForAllLetters(Color.black);
        Vector2 pos = TouchManager.GetTouchPositionConvertedToScreenSpace();
        pos = new Vector2((pos.x / 150.0f) * Camera.main.pixelWidth, ((100 - pos.y) / 100.0f) * Camera.main.pixelHeight);
        if (sender.hitTest(pos))
        {
            FadeOutLevelSettingsErrorPage();
            FadeInLevelSettingsMainPage(0.5f);
        }
    }


    #endregion

    #region Helper Functions

    /// <summary>
    /// Shows the error page. The open flag is set first, so the page's handlers accept touches
    /// straight away. Each element is unhidden before its fade so it is drawn while alpha rises to
    /// 1 over 0.5 seconds after the given delay. The title and return button always appear, and
    /// each error row appears only when its flag is set.
    /// </summary>
    void FadeInLevelSettingsErrorPage(float delay)
    {
        levelSettingsErrorsPageOpen = true;
        options_LevelSettingsErrorPageName.hidden = false;
        options_LevelSettingsErrorPageName.alphaTo(0.5f, 1, Easing.Exponential.easeOut, delay);
        // Rows without a quickfix have only a name and a description. The unpaired teleport and
        // missing-direction rows also show a button and its text.
        if (noChargeNodeError)
        {
            options_LevelSettingsErrorPage_NoChargeNodeName.hidden = false;
            options_LevelSettingsErrorPage_NoChargeNodeName.alphaTo(0.5f, 1, Easing.Exponential.easeOut, delay);
            options_LevelSettingsErrorPage_NoChargeNodeDescription.hidden = false;
            options_LevelSettingsErrorPage_NoChargeNodeDescription.alphaTo(0.5f, 1, Easing.Exponential.easeOut, delay);
        }
        if(unpairedTeleportNodeError)
        {
            options_LevelSettingsErrorPage_UnpairedTeleportNodeName.hidden = false;
            options_LevelSettingsErrorPage_UnpairedTeleportNodeName.alphaTo(0.5f, 1, Easing.Exponential.easeOut, delay);
            options_LevelSettingsErrorPage_UnpairedTeleportNodeDescription.hidden = false;
            options_LevelSettingsErrorPage_UnpairedTeleportNodeDescription.alphaTo(0.5f, 1, Easing.Exponential.easeOut, delay);
            options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfix.hidden = false;
            options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfix.alphaTo(0.5f, 1, Easing.Exponential.easeOut, delay);
            options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfixText.hidden = false;
            options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfixText.alphaTo(0.5f, 1, Easing.Exponential.easeOut, delay);
        }
        if (overconnectedError)
        {
            options_LevelSettingsErrorPage_OverconnectedName.hidden = false;
            options_LevelSettingsErrorPage_OverconnectedName.alphaTo(0.5f, 1, Easing.Exponential.easeOut, delay);
            options_LevelSettingsErrorPage_OverconnectedDescription.hidden = false;
            options_LevelSettingsErrorPage_OverconnectedDescription.alphaTo(0.5f, 1, Easing.Exponential.easeOut, delay);
        }
        if (noActorDirectionError)
        {
            options_LevelSettingsErrorPage_NoActorInitialDirectionName.hidden = false;
            options_LevelSettingsErrorPage_NoActorInitialDirectionName.alphaTo(0.5f, 1, Easing.Exponential.easeOut, delay);
            options_LevelSettingsErrorPage_NoActorInitialDirectionDescription.hidden = false;
            options_LevelSettingsErrorPage_NoActorInitialDirectionDescription.alphaTo(0.5f, 1, Easing.Exponential.easeOut, delay);
            options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfix.hidden = false;
            options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfix.alphaTo(0.5f, 1, Easing.Exponential.easeOut, delay);
            options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfixText.hidden = false;
            options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfixText.alphaTo(0.5f, 1, Easing.Exponential.easeOut, delay);
        }
        if (connectionCollisionError)
        {
            options_LevelSettingsErrorPage_NodeConnectionCollisionName.hidden = false;
            options_LevelSettingsErrorPage_NodeConnectionCollisionName.alphaTo(0.5f, 1, Easing.Exponential.easeOut, delay);
            options_LevelSettingsErrorPage_NodeConnectionCollisionDescription.hidden = false;
            options_LevelSettingsErrorPage_NodeConnectionCollisionDescription.alphaTo(0.5f, 1, Easing.Exponential.easeOut, delay);
        }
        if (uncertifiedTrophiesError)
        {
            options_LevelSettingsErrorPage_UncertifiedTrophiesName.hidden = false;
            options_LevelSettingsErrorPage_UncertifiedTrophiesName.alphaTo(0.5f, 1, Easing.Exponential.easeOut, delay);
            options_LevelSettingsErrorPage_UncertifiedTrophiesDescription.hidden = false;
            options_LevelSettingsErrorPage_UncertifiedTrophiesDescription.alphaTo(0.5f, 1, Easing.Exponential.easeOut, delay);
        }
        // The return button is shown whatever errors are flagged, so the user can always get back
        // to the main settings page.
        options_LevelSettingsErrorPageReturnButton.hidden = false;
        options_LevelSettingsErrorPageReturnButton.alphaTo(0.5f, 1, Easing.Exponential.easeOut, delay);
        options_LevelSettingsErrorPageReturnButtonText.hidden = false;
        options_LevelSettingsErrorPageReturnButtonText.alphaTo(0.5f, 1, Easing.Exponential.easeOut, delay);
    }

    /// <summary>
    /// Hides the error page. The open flag is cleared at once, so every handler above ignores
    /// touches during the fade. Every row is faded whatever the error flags say, so no row from an
    /// earlier opening can stay visible. Each element is hidden only when its 0.5 second fade
    /// completes.
    /// </summary>
    void FadeOutLevelSettingsErrorPage()
    {
        levelSettingsErrorsPageOpen = false;
        options_LevelSettingsErrorPageName.alphaTo(0.5f, 0, Easing.Exponential.easeOut).onComplete = () =>
        {
            options_LevelSettingsErrorPageName.hidden = true;
        };
        options_LevelSettingsErrorPage_NoChargeNodeName.alphaTo(0.5f, 0, Easing.Exponential.easeOut).onComplete = () =>
        {
            options_LevelSettingsErrorPage_NoChargeNodeName.hidden = true;
        };
        options_LevelSettingsErrorPage_NoChargeNodeDescription.alphaTo(0.5f, 0, Easing.Exponential.easeOut).onComplete = () =>
        {
            options_LevelSettingsErrorPage_NoChargeNodeDescription.hidden = true;
        };
        options_LevelSettingsErrorPage_UnpairedTeleportNodeName.alphaTo(0.5f, 0, Easing.Exponential.easeOut).onComplete = () =>
        {
            options_LevelSettingsErrorPage_UnpairedTeleportNodeName.hidden = true;
        };
        options_LevelSettingsErrorPage_UnpairedTeleportNodeDescription.alphaTo(0.5f, 0, Easing.Exponential.easeOut).onComplete = () =>
        {
            options_LevelSettingsErrorPage_UnpairedTeleportNodeDescription.hidden = true;
        };
        options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfix.alphaTo(0.5f, 0, Easing.Exponential.easeOut).onComplete = () =>
        {
            options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfix.hidden = true;
        };
        options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfixText.alphaTo(0.5f, 0, Easing.Exponential.easeOut).onComplete = () =>
        {
            options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfixText.hidden = true;
        };
        options_LevelSettingsErrorPage_OverconnectedName.alphaTo(0.5f, 0, Easing.Exponential.easeOut).onComplete = () =>
        {
            options_LevelSettingsErrorPage_OverconnectedName.hidden = true;
        };
        options_LevelSettingsErrorPage_OverconnectedDescription.alphaTo(0.5f, 0, Easing.Exponential.easeOut).onComplete = () =>
        {
            options_LevelSettingsErrorPage_OverconnectedDescription.hidden = true;
        };
        options_LevelSettingsErrorPage_NoActorInitialDirectionName.alphaTo(0.5f, 0, Easing.Exponential.easeOut).onComplete = () =>
        {
            options_LevelSettingsErrorPage_NoActorInitialDirectionName.hidden = true;
        };
        options_LevelSettingsErrorPage_NoActorInitialDirectionDescription.alphaTo(0.5f, 0, Easing.Exponential.easeOut).onComplete = () =>
        {
            options_LevelSettingsErrorPage_NoActorInitialDirectionDescription.hidden = true;
        };
        options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfix.alphaTo(0.5f, 0, Easing.Exponential.easeOut).onComplete = () =>
        {
            options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfix.hidden = true;
        };
        options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfixText.alphaTo(0.5f, 0, Easing.Exponential.easeOut).onComplete = () =>
        {
            options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfixText.hidden = true;
        };
        options_LevelSettingsErrorPage_NodeConnectionCollisionName.alphaTo(0.5f, 0, Easing.Exponential.easeOut).onComplete = () =>
        {
            options_LevelSettingsErrorPage_NodeConnectionCollisionName.hidden = true;
        };
        options_LevelSettingsErrorPage_NodeConnectionCollisionDescription.alphaTo(0.5f, 0, Easing.Exponential.easeOut).onComplete = () =>
        {
            options_LevelSettingsErrorPage_NodeConnectionCollisionDescription.hidden = true;
        };
        options_LevelSettingsErrorPage_UncertifiedTrophiesName.alphaTo(0.5f, 0, Easing.Exponential.easeOut).onComplete = () =>
        {
            options_LevelSettingsErrorPage_UncertifiedTrophiesName.hidden = true;
        };
        options_LevelSettingsErrorPage_UncertifiedTrophiesDescription.alphaTo(0.5f, 0, Easing.Exponential.easeOut).onComplete = () =>
        {
            options_LevelSettingsErrorPage_UncertifiedTrophiesDescription.hidden = true;
        };
        // The return button and its text fade last in call order, but all fades start together and
        // run for the same 0.5 seconds.
        options_LevelSettingsErrorPageReturnButton.alphaTo(0.5f, 0, Easing.Exponential.easeOut).onComplete = () =>
        {
            options_LevelSettingsErrorPageReturnButton.hidden = true;
        };
        options_LevelSettingsErrorPageReturnButtonText.alphaTo(0.5f, 0, Easing.Exponential.easeOut).onComplete = () =>
        {
            options_LevelSettingsErrorPageReturnButtonText.hidden = true;
        };
    }
    #endregion
}

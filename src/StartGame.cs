/*
 * Runs the main menu. Each frame it picks the highlighted option, either from the mouse height
 * (the sprite whose y is nearest and under one unit away) or from the up and down keys with
 * wraparound. It then eases the chosen sprite toward full size and opacity and the rest toward
 * 0.7. Enter or a nearby click acts on the choice: 0 loads the game scene, 1 steps through the
 * science screens, 2 toggles the credits and 3 opens a web page. Sub-screens appear by sliding the
 * option list, mute button and credits panel 100 units and back.
 */
using UnityEngine;
using System.Collections.Generic;

public class StartGame : MonoBehaviour {

    int MenuOption;
    /// <summary>
    /// Starts at 2, so the first selection pass clears option 2; sprites must therefore hold at
    /// least three entries.
    /// </summary>
    int OldOption = 2;
    bool UpdateOption = true;
    List<bool> optionAnim;
    List<float> optionAnimTimer;
    public List<tk2dSprite> sprites;
    public List<GameObject> scienceScreens;
    /// <summary>
    /// A value of -1 means no science screen is showing; otherwise it is the index of the visible
    /// one.
    /// </summary>
    int scienceScreenNum = -1;
    public bool spriteVisible;
    public GameObject optionSelectScreen;
    public GameObject creditsScreen;
    public GameObject scienceScreen;
    public GameObject muteButton;

    bool isCreditScreen = false;
    bool isScienceScreen = false;
    bool isVoteScreen = false; 

    bool turnOn = true;

    bool click = false;

    void Start () {
        optionAnim = new List<bool>();
        optionAnimTimer = new List<float>();
        foreach (tk2dSprite sprite in sprites) {
            sprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            sprite.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            optionAnim.Add(false);
            optionAnimTimer.Add(0.0f);
        }
        optionAnim[0] = true;
        spriteVisible = true;

        UpdateOption = true;
    }
	
	// Update is called once per frame
	void Update ()
	{
        // Runs once on the first frame: option 0 gets a full timer, so it shows fully highlighted
        // without easing in.
        if (turnOn)
        {
            optionAnim[0] = true;
            optionAnimTimer[0] = 1.0f;
            turnOn = false;
            spriteVisible = true;
            UpdateOption = true;
        }
        // Serves as both threshold and result: after the loop it holds the nearest option's
        // vertical distance if that is below 1, else 1. The confirm check later compares it
        // against 0.75.
        float minDistance = 1.0f;
        if (spriteVisible)
        {
            if (!isCreditScreen && !isScienceScreen)
            {   // find closest option
                Vector3 mousePosVec = Input.mousePosition;
                mousePosVec = Camera.main.ScreenToWorldPoint(mousePosVec);
                int closestMenuOption = -1;
                for (int i = 0; i < sprites.Count; i++)
                {

                    float distance = Mathf.Abs(mousePosVec.y - sprites[i].transform.position.y);
                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        closestMenuOption = i;
                    }
                }
                // Hover changes the selection only when the mouse is within one unit of a
                // different option, so moving the mouse elsewhere keeps a keyboard choice.
                if (closestMenuOption != -1 && MenuOption != closestMenuOption)
                {
                    OldOption = MenuOption;
                    MenuOption = closestMenuOption;
                    UpdateOption = true;
                }

                // Keyboard
                if (Input.GetKeyDown("up"))
                {
                    OldOption = MenuOption;
                    MenuOption--;
                    UpdateOption = true;
                    click = true;
                }
                else if (Input.GetKeyDown("down"))
                {
                    OldOption = MenuOption;
                    MenuOption++;
                    UpdateOption = true;
                    click = true;
                }
                // Wraparound also points OldOption at the other end so the previously highlighted
                // sprite is released. With four options, down from 3 gives 4, which becomes 0 with
                // OldOption 3.
                if (MenuOption >= sprites.Count)
                {
                    MenuOption = 0;
                    OldOption = sprites.Count - 1;
                }
                else if (MenuOption < 0)
                {
                    MenuOption = sprites.Count - 1;
                    OldOption = 0;
                }
            }
            // Only the keyboard sets click, so hover changes are silent.
            if (click)
            {
                AudioSource music = gameObject.GetComponent<AudioSource>();
                if (music != null)
                    music.Play();
                Debug.Log("PLAY SOUND");
                click = false;
            }
            // UpdateOption is never cleared, so once set, this easing and confirm handling runs
            // every frame.
            if (UpdateOption)
            {
                optionAnim[MenuOption] = true;
                optionAnim[OldOption] = false;
                for (int i = 0; i < optionAnim.Count; i++)
                {
                    float t = 0;
                    if (optionAnim[i])
                    {
                        if (optionAnimTimer[i] < 1.0f)
                        {
                            // At four units per second, a timer crosses its whole 0–1 range in a
                            // quarter second.
                            optionAnimTimer[i] += Time.deltaTime * 4.0f;
                            if (optionAnimTimer[i] > 1.0f)
                            {
                                optionAnimTimer[i] = 1.0f;
                            }
                        }
                        t = optionAnimTimer[i];
                        // Uses the upper half of smoothstep stretched to 0–1, so growth starts
                        // fast and settles: a timer of 0 gives 0, 0.5 gives 0.6875 and 1 gives 1.
                        t = ((3.0f * Mathf.Pow((t+1.0f)/2.0f, 2.0f) - 2 * Mathf.Pow((t + 1.0f) / 2.0f, 3.0f)) * 2.0f - 1);
                    }
                    else
                    {
                        optionAnimTimer[i] -= Time.deltaTime * 4.0f;
                        if (optionAnimTimer[i] < 0.0f)
                        {
                            optionAnimTimer[i] = 0.0f;
                        }
                        t = optionAnimTimer[i];
                        // Uses the lower half of smoothstep doubled, so shrinking starts fast near
                        // full and slows toward zero: a timer of 1 gives 1, 0.5 gives 0.3125 and 0
                        // gives 0.
                        t = (3.0f * Mathf.Pow((t) / 2.0f, 2.0f) - 2 * Mathf.Pow((t ) / 2.0f, 3.0f)) * 2.0f;
                    }
                    // A t of 0 gives alpha and scale 0.7; a t of 1 gives full alpha and scale.
                    sprites[i].color = Color.Lerp(new Color(1.0f, 1.0f, 1.0f, 0.7f), new Color(1.0f, 1.0f, 1.0f, 1.0f), t);
                    sprites[i].transform.localScale = Vector3.Lerp(new Vector3(0.7f, 0.7f, 0.7f), new Vector3(1.0f, 1.0f, 1.0f), t);
                }
                bool mouseDown = false;
                if (Input.GetMouseButtonDown(0))
                {
                    mouseDown = true;
                }
                if (Input.GetKeyDown("return") || mouseDown)
                {
                    bool mouseDownNear = false;
                    if (mouseDown && minDistance < 0.75f)
                    {
                        mouseDownNear = true;
                    }
                    // True for Enter without a click, or for a click within 0.75 units of an
                    // option's height. A click further away gives false, even with Enter pressed.
                    bool mouseDownCorrect = (mouseDown == mouseDownNear);
                    switch (MenuOption)
                    {
                        case 0:  // HAX
                            if (!isCreditScreen && !isScienceScreen && mouseDownCorrect)
                            {
                                Application.LoadLevel("TestLevel");  // Change scenes to the game
                            }
                            break;
                        case 1: // SCIENCE!
                            // The first valid confirm slides the menu aside and sets
                            // isScienceScreen, and the same press falls through to show screen 0.
                            if (scienceScreenNum == -1 && mouseDownCorrect)
                            {
                                optionSelectScreen.transform.localPosition += new Vector3(100.0f, 0.0f, 0.0f);
                        		muteButton.transform.localPosition +=  new Vector3(100.0f, 0.0f, 0.0f);
                                isScienceScreen = true;
                            }
                            // While the science screens are up, hover and keys are skipped, so
                            // MenuOption stays 1 and every press advances, near or not. With three
                            // screens, the fourth press hides the last one and slides the menu
                            // back. scienceScreens needs at least one entry.
                            if (isScienceScreen)
                            {
                                scienceScreenNum++;
                                if (scienceScreenNum < scienceScreens.Count)
                                {
                                    Debug.Log(scienceScreenNum);
                                    scienceScreens[scienceScreenNum].active = true;
                                    if (scienceScreenNum > 0)
                                    {
                                        scienceScreens[scienceScreenNum - 1].active = false;
                                    }
                                }
                                else
                                {
                                    Debug.Log(scienceScreenNum + "End");
                                    scienceScreens[scienceScreens.Count - 1].active = false;
                                    scienceScreenNum = -1;
                                    isScienceScreen = false;
                                    optionSelectScreen.transform.localPosition += new Vector3(-100.0f, 0.0f, 0.0f);
                            		muteButton.transform.localPosition +=  new Vector3(-100.0f, 0.0f, 0.0f);
                                }
                            }
                            break;
                        case 2:  // CREDITS!
                            // A confirm while the credits are showing closes them; otherwise a
                            // valid confirm opens them.
                            if (isCreditScreen)
                            {
                                // Closing reverses the opening shifts exactly. Hover and keys are
                                // off while the credits show, so any press, even a far click,
                                // lands here.
                                optionSelectScreen.transform.localPosition += new Vector3(-100.0f, 0.0f, 0.0f);
                                creditsScreen.transform.localPosition +=  new Vector3(0.0f, 100.0f, 0.0f);
                                muteButton.transform.localPosition +=  new Vector3(0.0f, 100.0f, 0.0f);
                                isCreditScreen = false;
                            }
                            else if (!isCreditScreen && mouseDownCorrect)
                            {
                                optionSelectScreen.transform.localPosition += new Vector3(100.0f, 0.0f, 0.0f);
                            	creditsScreen.transform.localPosition +=  new Vector3(0.0f, -100.0f, 0.0f);
                                muteButton.transform.localPosition +=  new Vector3(0.0f, -100.0f, 0.0f);
                                isCreditScreen = !isCreditScreen;
                            }
                            break;
                        
						case 3:  // Vote!
                            if (!isCreditScreen && !isScienceScreen && mouseDownCorrect)
                            {
                                Application.OpenURL("http://game-site.example/cellinvaders/vote.php");
                            }
                            break;
                        default: break;
                    }
                }
            }
        }
	}
}

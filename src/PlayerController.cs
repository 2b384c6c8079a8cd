/*
 * First-person controller for a decluttering game. Each frame it moves and turns the player from
 * input and casts a short ray from screen centre to find the Junk under the reticle. On Fire1 it
 * trashes that item and on Fire2 it lists it for sale, each only if willingness allows. OnGUI
 * draws the HUD: score, will, money, timed messages, the goal panel and the item card. When score
 * passes winScore, OnGUI pauses time and offers Restart or Keep Playing. SetGameMessage and
 * SetErrorMessage show a line of text for three seconds.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public	float	walkSpeed;
    public	float	turnSpeed;
    public	GUISkin skin;
    public	AudioClip	trashSound;
    public	AudioClip	errorSound;
    public	AudioClip	moneySound;
    public	AudioClip	bonusSound;
    public	Texture2D	reticleIcon;
    public	Texture2D	ejunkLogo;
    public	Texture2D	trashcanIcon;
    public	Texture2D	willpowerIcon;
	
	/// <summary>
	/// Set at start and by FixedUpdate whenever timeScale is 0; while it is set, Update ignores
	/// Fire1 and Fire2, and Update clears it at the end of each frame.
	/// </summary>
	bool	firstFrame = true;

    public	int		willingness;
    public	int		money;
    public	int		score;
    /// <summary>
    /// A winScore of 0 disables the win screen; both win buttons set it to 0 so the screen does not
    /// come back.
    /// </summary>
    public	int		winScore = 10000;
    public	float	winTime;
    public	Junk	selectedJunk;
    public	string	errorMessage;
    /// <summary>
    /// Counts down in Update and may go negative; OnGUI shows the error only while it is positive,
    /// so it never needs resetting.
    /// </summary>
    public	float	errorTimer;
    public	string	feelingMessage;

    // Mouselook specific stuff
    public float heading = 0f;
    public float pitch = 0f;
    
    /// <summary>
    /// While goalTimeRemaining is positive the goal panel is shown, and trashing an item whose
    /// junkType equals goalJunkType lowers goalCountRemaining.
    /// </summary>
    public	string	goalJunkType;
    public	float	goalTimeRemaining;
    public	int		goalCountRemaining;

    public	string	gameMessage;
    public	float	gameMessageTimer;
	
	private	Vector2	lastMousePosition;

	public	string[]	needMessages = new string[] {"I think I'll need this later.", 
													"I really don't want to get rid of this.", 
													"I'm going to use that for a project.", 
													"I don't think I can do without that."};
	public	string[]	sellMessages = new string[] {"For the right price, I can part with that.",
													"Maybe this can go on eJunk.",
													"I don't really want to lose this, but I could use the money.",
													"Hmm. Maybe I should sell this."};
	public	string[]	trashMessages = new string[] {"I'm ready to part with this.",
													"Let's go ahead and throw this away.",
													"What purpose was this serving again?",
													"Maybe this should go in the trash."};
	public	string[]	willDownMessages = new string[] {"I think I need to think about this one more.",
														"I'd like to keep this. For now.",
														"If I still haven't used this in a bit, maybe I'll get rid of it.",
														"I'm really torn about getting rid of this."};

    void Start()
    {
    }
	
	void FixedUpdate() {
		if (Time.timeScale == 0) {
			firstFrame = true;
		}
	}
	
    void Update () {
        errorTimer -= Time.deltaTime;
        gameMessageTimer -= Time.deltaTime;
        
        // The bonus is awarded once: goalTimeRemaining is zeroed right away, so the check stops
        // running. If time runs out before the count reaches 0, no bonus is given.
        if (goalTimeRemaining > 0) {
            goalTimeRemaining -= Time.deltaTime;
            if (goalCountRemaining <= 0) {
                SetGameMessage("Goal Completed! 250 bonus points awarded.");
                PlayBonusSound();
                goalTimeRemaining = 0;
                score += 250;
            }
        }

        float verticalAxisValue = Input.GetAxis("Vertical");
        float horizontalAxisValue = Input.GetAxis("Horizontal");
        
        // Check mouselook
        float mouseX = Input.GetAxis("Mouse X");
        if (Mathf.Abs(mouseX) > 0.0f) heading += turnSpeed * Time.deltaTime * mouseX;
        
        float mouseY = Input.GetAxis("Mouse Y");
        // Movement rotates input by heading only, not pitch, so looking up or down never changes
        // walking direction; speed is walkSpeed units per second at full axis.
        if (Mathf.Abs(verticalAxisValue) > 0.0f)transform.position+= Quaternion.Euler(0,heading,0) * (Vector3.forward * verticalAxisValue * walkSpeed * Time.deltaTime);
        if (Mathf.Abs(horizontalAxisValue) > 0.0f)transform.position+= Quaternion.Euler(0,heading,0) * (Vector3.right * horizontalAxisValue * walkSpeed * Time.deltaTime);
        
        // Allow looking up and down with mouse. Unfortunately, this makes the character's feet point in the direction of their gaze.
        if (Mathf.Abs(mouseY) > 0.0f) pitch += turnSpeed * Time.deltaTime * mouseY;
        
        // Find selected junk
        selectedJunk = GetHoveredJunk();
        
        // Clicks do nothing while paused or on a frame flagged by firstFrame; if both buttons go
        // down together, Fire1 (trash) wins.
        if (selectedJunk != null && Time.timeScale > 0) {
            bool trashIconClicked = Input.GetButtonDown("Fire1");
            bool sellIconClicked = Input.GetButtonDown("Fire2");
            if (trashIconClicked || sellIconClicked) {
		    	if (!firstFrame) {
		            if (trashIconClicked) {
		                TrashIt(selectedJunk);
		            } else if (sellIconClicked) {
		                // An item already listed for sale cannot be listed again.
		                if (!selectedJunk.isSelling) SellIt(selectedJunk);
		            }
		        }
		    }
	    }
	    
	    // Restrict the player to th lovely apartment
	    // Keeps the player inside a box of x in [-3.6, 3.6] and z in [-4.1, 4.1].
	    if (transform.position.x < -3.6f) transform.position = new Vector3(-3.6f, transform.position.y, transform.position.z);
	    if (transform.position.x > 3.6f) transform.position = new Vector3(3.6f, transform.position.y, transform.position.z);
	    if (transform.position.z < -4.1f) transform.position = new Vector3(transform.position.x, transform.position.y, -4.1f);
	    if (transform.position.z > 4.1f) transform.position = new Vector3(transform.position.x, transform.position.y, 4.1f);
	    
	    // Clamp the mouselook
	    pitch = ClampAngle(pitch, -80, 80);
	    // ClampAngle wraps by one turn and then clamps, so a heading of 370 becomes 10 and pitch
	    // stays within ±80 degrees.
	    heading = ClampAngle(heading, -360, 360);
	    Quaternion horizontalRotation = Quaternion.AngleAxis(heading, Vector3.up);
		Quaternion verticalRotation = Quaternion.AngleAxis(pitch, Vector3.left);
        // Yaw turns about world up, then pitch turns about the left axis, so a positive pitch
        // tilts the view upward.
        transform.localRotation = horizontalRotation * verticalRotation;
        
		firstFrame = false;
    }
    
    /// <summary>
    /// Wraps by at most one full turn: -400 becomes -40, which then passes the clamp unchanged if
    /// min is -80.
    /// </summary>
    static float ClampAngle (float angle, float min, float max) {
        if (angle < -360) angle += 360;
		if (angle > 360) angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}
    
    void OnGUI() {
        float	scale = Screen.height / 1000f;
        GUI.matrix = Matrix4x4.TRS(new Vector3(Screen.width / 2, Screen.height / 2, 0),
                                   Quaternion.identity,
                                   new Vector3(scale, scale, 1));
        
        if (skin) {
            GUI.skin = skin;
        } else {
            Debug.Log("GUI skin object missing.");
        }
        
        // The item can be destroyed between Update and OnGUI; dropping the reference keeps the
        // card from drawing a removed object.
        if (selectedJunk != null && selectedJunk.isDestroyed) {
            selectedJunk = null;
        }
        
        // The 100-unit reticle is centred on the virtual origin, which is screen centre, the same
        // point GetHoveredGameObject casts through.
        GUI.DrawTexture(new Rect(-50, -50, 100, 100), reticleIcon);
        
        GUI.Label(new Rect (-785, -485, 320, 200), string.Empty, "textArea");
        GUI.Label(new Rect (-775, -475, 300, 60), "Score: " + score.ToString("#,##0"), "ScoreLabel");
        GUI.Label(new Rect (-775, -415, 300, 60), "Will: " + willingness.ToString("#,##0"), "ScoreLabel");
        GUI.Label(new Rect (-775, -355, 300, 60), "Money: " + money.ToString("C0"), "ScoreLabel");
        
        if (	gameMessageTimer > 0) {
        	GUI.Label(	new Rect(-465, -405, 930, 80), string.Empty, "textArea");
        	GUI.Label(	new Rect(-450, -395, 910, 60), gameMessage, "CenterLabel");
        }
        
        if (	goalTimeRemaining > 0) {
            GUI.Label(new Rect (465, -405, 320, 140), string.Empty, "textArea");
            GUI.Label(new Rect (475, -395, 300, 60), goalCountRemaining + " " + goalJunkType, "RightLabel");
            GUI.Label(new Rect (475, -335, 300, 60), goalTimeRemaining.ToString("0.0"), "RightLabel");
        }
        
        if (	errorTimer > 0) {
        	GUI.Label(	new Rect(-510, 390, 1020, 80), string.Empty, "textArea");
        	GUI.Label(	new Rect (-500, 400, 1020, 60), errorMessage, "ErrorLabel");
        }
        
        // Because this runs in every OnGUI call, timeScale stays 0 until a button is pressed.
        // Restart reloads "Playfield" through SceneManager.LoadScene.
        if (	score > winScore && winScore != 0) {
            Time.timeScale = 0;
            GUI.Label(	new Rect(-510, -130, 1020, 140), string.Empty, "textArea");
            GUI.Label(	new Rect (-500, -120, 1000, 60), "Congratulations! You are well on your way to a", "CenterLabel");
            GUI.Label(	new Rect (-500, -60, 1000, 60), "minimalist lifestyle. Enjoy your newfound freedom!", "CenterLabel");
            
            if (GUI.Button(new Rect(-400, 100, 350, 100), "Restart")) {
				winScore = 0;
                Time.timeScale = 1;
                SceneManager.LoadScene("Playfield");
			}
            
            if (GUI.Button(new Rect(50, 100, 350, 100), "Keep Playing")) {
                Time.timeScale = 1;
				winScore = 0;
			}
        }
        
        if ( selectedJunk == null) feelingMessage = null;
        
        if (	selectedJunk != null && Time.timeScale > 0)
        {
            GUI.Label(new Rect (520, 90, 260, 400), string.Empty, "textArea");
            GUI.Label(new Rect (550, 100, 200, 30), selectedJunk.junkType, "CenterLabel");
            if (selectedJunk.icon != null) GUI.DrawTexture(new Rect(550, 140, 200, 200), selectedJunk.icon);
            
            // Shows sentiment × 5, the same cost that CanTrash compares with willingness.
            GUIContent	willLabel = new GUIContent((selectedJunk.sentiment*5).ToString(), willpowerIcon);
            GUI.Label(new Rect (525, 345, 125, 24), willLabel, "FlavorText");
            
            GUI.Label(new Rect (650, 345, 125, 24), selectedJunk.money.ToString("C0"), "FlavorText");
			
            GUI.Label(new Rect (525, 375, 250, 96), selectedJunk.flavorText, "FlavorText");
			
            if ( selectedJunk.isSelling) {
            	GUI.DrawTexture(new Rect(550, 170, 200, 200), ejunkLogo);
            }
            
            // Each action prompt appears only when its check would pass, so a visible icon means
            // the click will succeed.
            if (CanTrash(selectedJunk)) {
                GUI.Label(new Rect (520, -40, 130, 130), string.Empty, "textArea");
                GUI.Label(new Rect (520, 60, 130, 24), "Q", "flavorText");
                GUI.DrawTexture(new Rect(540, -30, 90, 90), trashcanIcon);
            }
            if (!selectedJunk.isSelling && CanSell(selectedJunk)) {
                GUI.Label(new Rect (650, -40, 130, 130), string.Empty, "textArea");
                GUI.Label(new Rect (650, 60, 130, 24), "E", "flavorText");
                GUI.DrawTexture(new Rect(670, -30, 90, 90), ejunkLogo);
            }
        }
    }
    
    public	void	PlayMoneySound() {
    	AudioSource.PlayClipAtPoint(moneySound, Vector3.zero);
    }
    
    public	void	PlayBonusSound() {
    	AudioSource.PlayClipAtPoint(bonusSound, Vector3.zero);
    }
    
    public	void	SetGameMessage(string message) {
    	gameMessage = message;
    	gameMessageTimer = 3;
    }
    
    public	void	SetErrorMessage(string message) {
    	errorMessage = message;
    	errorTimer = 3;
    	AudioSource.PlayClipAtPoint(errorSound, Vector3.zero, 0.25f);
    }
    
    void	TrashIt(Junk selectedJunk)
    {
        if (	CanTrash(selectedJunk)) {
            if ( goalTimeRemaining > 0 && selectedJunk.junkType == goalJunkType) {
                // The goal count is lowered before the item is removed; the field is cleared
                // afterwards so the item card disappears.
                goalCountRemaining--;
            }
            // Adjust score and money
            selectedJunk.GetRidOfIt(0);
            AudioSource.PlayClipAtPoint(trashSound, Vector3.zero, 0.5f);
            // The parameter shares the field's name, so this. is needed to clear the field rather
            // than the argument.
            this.selectedJunk = null;
        } else {
            errorMessage = "That's too important to me!";
            errorTimer = 3;
            AudioSource.PlayClipAtPoint(errorSound, Vector3.zero, 0.25f);
        }
    }
    
    void	SellIt(Junk selectedJunk) {
        if ( CanSell(selectedJunk)) {
            selectedJunk.isSelling = true;
            PlayMoneySound();
            this.selectedJunk = null;
        } else {
            errorMessage = "That's too important to me!";
            errorTimer = 3;
            AudioSource.PlayClipAtPoint(errorSound, Vector3.zero, 0.25f);
        }
    }
    
    bool	CanTrash(Junk junk) {
        // An item with sentiment 3 needs willingness of at least 15 to trash.
        return willingness >= junk.sentiment*5;
    }
    
    bool	CanSell( Junk junk) {
        // Selling lowers the requirement by the item's money: sentiment 3 with money 10 needs
        // willingness 5. A negative result makes any non-negative willingness enough.
        return willingness >= junk.sentiment*5 - junk.money;
    }
    
    GameObject GetClickedObject()
    {
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // Hits farther than 2 units away are ignored.
        if (Physics.Raycast(ray, out hit, 2.0f)) return hit.transform.gameObject;
        return null;
    }
	
	Junk GetHoveredJunk() {
		GameObject	hovered = GetHoveredGameObject();
		if (hovered != null) {
			// GetComponent returns null when the hit object has no Junk, so looking at walls
			// leaves nothing selected.
			return hovered.GetComponent<Junk>();
		}
		return null;
	}
    
    GameObject GetHoveredGameObject()
    {
        RaycastHit hit;
        // Viewport point (0.5, 0.5) is the centre of the main camera's view, under the reticle.
        Ray ray = Camera.main.ScreenPointToRay(Camera.main.ViewportToScreenPoint(new Vector3(0.5f, 0.5f, 0)));
        if (Physics.Raycast(ray, out hit, 2.0f)) return hit.transform.gameObject;
        return null;
    }
}

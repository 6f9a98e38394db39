/*
 * Animates a dialog box that fades in, then grows from a 126-unit minimum to a height fitted to
 * its title and text, and shrinks and fades out on close. open and close only set a state, a
 * progress value _f and an optional delay. Update advances _f each frame, sets alpha, background
 * height and the clipped panel, and calls setChildPos to slide top-anchored and bottom-anchored
 * controls apart. The type property picks which buttons and stars are shown. titleText must be set
 * before contentText and open, because both read the offset it stores. Buttons become usable once
 * a show finishes and are disabled as soon as close starts, and isFinished reports each completed
 * transition once.
 */
using UnityEngine;
using Nix.Text;

public class DialogBox : MonoBehaviour {

	private const int STATE_NONE = 0;
	private const int STATE_SHOW = 1;
	private const int STATE_HIDE = 2;
	/// <summary>
	/// Height of the box with no content; Awake's 63 is half of it, so at this height every control
	/// sits at its scene position.
	/// </summary>
	private const int MIN_HEIGHT = 126;
	private const int LABEL_DECAL = 32;
	private const int MARGIN_BOTTOM = 24;
	private const float ALPHA_OPEN = 0.2f;
	private const float SPEED_SHOW = 2.0f;
	private const float SPEED_HIDE = 2.5f;
	
	public UIPanel panel;
	public GameObject panelContener;
	public UILabel title;
	public UISprite separator;
	public UILabel label;
	public UISprite sprite;
	
	public DialogButton closeBtn;
	public DialogButton promptBtn;
	public DialogButton validBtn;
	public DialogButton askBtn;
	public DialogButton newsBtn;
	
	public UISprite stars;
	
	public DialogButton[] buttons;
	
	[HideInInspector] public int finalHeight;
	[HideInInspector] public bool hasValid;
	
	private bool _finished;
	private bool _showSound;
	private bool _hideSound;
	
	/// <summary>
	/// One of the STATE_ constants; STATE_NONE means no transition is running and Update returns at
	/// once.
	/// </summary>
	private int _state;
	/// <summary>
	/// Transition progress from 0 (hidden) to 1 (fully open); the first ALPHA_OPEN of it is the
	/// fade and the rest is the height change.
	/// </summary>
	private float _f;
	private float _delay;
	
	/// <summary>
	/// Each offset is measured from the half-height 63 so that setChildPos reproduces the scene
	/// position at MIN_HEIGHT: a close button at y 40 gets offset 23, and 63 - 23 = 40.
	/// </summary>
	private float _closeDecal;
	private float _promptDecal;
	private float _validDecal;
	private float _labelDecal;
	private float _askDecal;
	private float _starsDecal;
	private float _newsDecal;
	
	private Vector3 _closePos;
	private Vector3 _promptPos;
	private Vector3 _validPos;
	private Vector3 _askPos;
	private Vector3 _starsPos;
	private Vector3 _newsPos;
	
	
	public int maxHeight = 800;
	
	private DialogType _type;
	[HideInInspector] public bool isFirstAskForRate = true;
	
	private BoxCollider _collider;
	
	void Awake() {
		_collider = panelContener.gameObject.GetComponent<BoxCollider>();
		
		_closePos	= closeBtn.contener.transform.localPosition;
		_closeDecal = 63 - _closePos.y;
		
		_promptPos	= promptBtn.contener.transform.localPosition;
		// Close and stars are kept relative to the top edge (sep - offset), while prompt, valid,
		// ask and news are kept relative to the bottom edge (offset - sep).
		_promptDecal = 63 + _promptPos.y;
		
		_validPos	= validBtn.contener.transform.localPosition;
		_validDecal = 63 + _validPos.y;
		
		_askPos		= askBtn.contener.transform.localPosition;
		_askDecal	= 63 + _askPos.y;

		_starsPos	= stars.transform.localPosition;
		_starsDecal	= 63 - _starsPos.y;
		
		_newsPos	= newsBtn.contener.transform.localPosition;
		_newsDecal	= 63 + _newsPos.y;
	}
	
	void Update() {
		if( _state == STATE_NONE ) return;
		
		// A pending delay is counted down before any progress, and the box stays as open or close
		// left it meanwhile.
		if( _delay > 0 ) _delay -= Time.deltaTime;
		else {
			if( _state == STATE_SHOW ) {
				// At 2 per second a show lasts 0.5 s; a hide at 2.5 per second lasts 0.4 s.
				_f += SPEED_SHOW * Time.deltaTime;
				if( _f >= 1 ) { 
					_f = 1; 
					_state = STATE_NONE; 
					
					// hasValid is cleared when a show completes, so it must be set again before a
					// hide ends if that hide should keep the object active.
					hasValid = false;
					_finished = true;	
					
					// Buttons and the collider become usable only now, after the full animation.
					activate();
				}
				if( !_showSound ) {
					_showSound = true;
				}
			} else {
				_f -= SPEED_HIDE * Time.deltaTime;
				if( _f <= 0 ) { 
					_f = 0; 
					_state = STATE_NONE; 
					
					_finished = true; 
					
					// With hasValid set, the object stays active after hiding.
					if( !hasValid ) gameObject.SetActive(false);
				}
				if( !_hideSound ) {
					_hideSound = true;
				}			
			}
	
			// During the first fifth of progress only alpha changes, alpha = _f × 5, so _f 0.1
			// gives 0.5; with hasValid the background keeps the opacity open gave it.
			if( _f < ALPHA_OPEN ) {
				float alpha = _f * 5.0f;
				
				if( hasValid ) {
					setButtonsAlpha(alpha);
				} else {
					sprite.alpha = alpha;
					setButtonsAlpha(alpha);
				}
			} else {
				float speed = 1.25f;
				sprite.alpha = 1;
				setButtonsAlpha(1);
				
				// (_f - 0.2) × 1.25 maps _f 0.2..1 onto 0..1; at _f 0.6 the argument is 0.5, ease
				// returns 0.5, and the height is halfway between MIN_HEIGHT and finalHeight.
				float height = Mathf.Lerp(MIN_HEIGHT, finalHeight, ease((_f - ALPHA_OPEN) * speed));
				sprite.transform.localScale = new Vector2(sprite.transform.localScale.x, height);
				
				setChildPos(height);
			}
		}
	}
	
	public bool isVisible() {
		// A box that is closing counts as not visible even while it is still drawn.
		return gameObject.activeSelf && _state != STATE_HIDE;
	}
	
	public bool isFinished() {
		// The flag is consumed on read, so each finished transition is reported to one caller
		// only.
		if( _finished ) {
			_finished = false;
			return true;
		}
		return false;
	}
	
	public DialogType type {
		get { return _type; }
		set {
			// Equal values return early, so visibility is recomputed only on a change:
			// isFirstAskForRate is read only when TYPE_ASK4RATE is assigned, and assigning
			// TYPE_NONE to a box whose type never changed does nothing.
			if( _type == value ) return;
			_type = value;
			switch( _type ) {
				case DialogType.TYPE_NONE:
				default:
					closeBtn.contener.SetActive(false);
					promptBtn.contener.SetActive(false);
					validBtn.contener.SetActive(false);
					newsBtn.contener.SetActive(false);
					askBtn.contener.SetActive(false);
					stars.gameObject.SetActive(false);
					break;
				case DialogType.TYPE_CLOSE:
					closeBtn.contener.SetActive(true);
					promptBtn.contener.SetActive(false);
					validBtn.contener.SetActive(false);
					newsBtn.contener.SetActive(false);
					askBtn.contener.SetActive(false);
					stars.gameObject.SetActive(false);
					break;
				case DialogType.TYPE_PROMPT:
					closeBtn.contener.SetActive(false);
					promptBtn.contener.SetActive(true);
					validBtn.contener.SetActive(false);
					newsBtn.contener.SetActive(false);
					askBtn.contener.SetActive(false);
					stars.gameObject.SetActive(false);
					break;
				case DialogType.TYPE_VALID:
					closeBtn.contener.SetActive(false);
					promptBtn.contener.SetActive(false);
					validBtn.contener.SetActive(true);
					newsBtn.contener.SetActive(false);
					askBtn.contener.SetActive(false);
					stars.gameObject.SetActive(false);
					// TYPE_VALID centres the valid button at x 0, while TYPE_ABOUT moves it to x
					// 56.
					decalValid(false);
					break;
				case DialogType.TYPE_ASK4RATE:
					closeBtn.contener.SetActive(false);
					promptBtn.contener.SetActive(true);
					validBtn.contener.SetActive(false);
					newsBtn.contener.SetActive(false);
					askBtn.contener.SetActive(isFirstAskForRate);
					stars.gameObject.SetActive(true);
					break;
				case DialogType.TYPE_ABOUT:
					closeBtn.contener.SetActive(true);
					promptBtn.contener.SetActive(false);
					validBtn.contener.SetActive(true);
					newsBtn.contener.SetActive(true);
					askBtn.contener.SetActive(false);
					stars.gameObject.SetActive(false);
					decalValid(true);
					break;
			}
		}
	}
	
	private void decalValid(bool decal) {
		 Vector3 newPos = validBtn.contener.transform.localPosition;
		 newPos.x = decal ? 56 : 0;
		_validPos.x = newPos.x; // this function must be called before setChildPos() to avoid a futur warning
         validBtn.contener.transform.localPosition = newPos;
	}
	
	public string titleText {
		get { return title.text; }
		set { 
			if( !string.IsNullOrEmpty(value) ) {
				title.gameObject.SetActive(true);
				title.text = value;
				// The 32-unit offset reserves room for the title; contentText and open read it, so
				// set the title first.
				_labelDecal = LABEL_DECAL;
			} else {
				title.gameObject.SetActive(false);
				_labelDecal = 0;
			}
		}
	}
	
	public string contentText {
		get { return label.text; }
		set { 
			if( !string.IsNullOrEmpty(value) ) {
				label.gameObject.SetActive(true);
				label.text = value;
				// Compares the label height plus the title offset with the room that finalHeight,
				// as computed by the last open, leaves beyond MIN_HEIGHT.
				if( label.transform.localScale.y + _labelDecal > finalHeight - MIN_HEIGHT ) {
					_collider.enabled = true;
					resizeCollider();
				} else {
					_collider.enabled = false;
				}
			}
			else {
				label.gameObject.SetActive(false);
				_collider.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Relies on the inspector order of buttons: index 1 takes the yes text and index 2 the no
	/// text.
	/// </summary>
	public void setPromptTexts(string yesString, string noString) {
		buttons[1].setLabel(yesString);
		buttons[2].setLabel(noString);
	}

	/// <summary>
	/// Index 3 of buttons takes this label.
	/// </summary>
	public string validText {
		set {
			buttons[3].setLabel(value);
		}
	}
	
	/// <summary>
	/// Index 4 takes this label, so buttons needs at least five entries.
	/// </summary>
	public string noAskText {
		set {
			buttons[4].setLabel(value);
		}
	}
	
	public void clearTexts() {
		title.gameObject.SetActive(false);
	}
	
	public void open() {
		open(0);
	}
	
	public void open(float delay) {
		// Opening during a show is ignored; opening during a hide restarts from _f 0.
		if( _state == STATE_SHOW ) return;
		
		gameObject.SetActive(true);
		// With hasValid the background is opaque from the start, since Update's fade leaves it
		// untouched.
		sprite.alpha = hasValid ? 1 : 0;
		_finished = false;
		_showSound = false;
		_f = 0;
		_delay = delay;
		_state = STATE_SHOW;
		setButtonsAlpha(0);
		
		if( title.gameObject.activeSelf || label.gameObject.activeSelf ) {
			// The height sums label height, MIN_HEIGHT, title offset, title height and a bottom
			// margin, capped at maxHeight: label 200, title 40 and a button type give 200 + 126 +
			// 32 + 40 + 24 = 422. With no title or label shown, the previous finalHeight is kept.
			finalHeight = (int) (label.transform.localScale.y * label.relativeSize.y + MIN_HEIGHT + _labelDecal);
			if( title.gameObject.activeSelf ) {
				finalHeight += (int) (title.transform.localScale.y * title.relativeSize.y);
			}
			finalHeight += (int) (type != DialogType.TYPE_NONE ? MARGIN_BOTTOM : panel.clipSoftness.y);
			if( finalHeight > maxHeight ) finalHeight = maxHeight;
		}
		
		// The collider covers the clip width and the final height but stays off until activate
		// runs at the end of the show.
		_collider.size = new Vector2(panel.clipRange.z, finalHeight);
		_collider.enabled = false;
	}	
	
	public void close() {
		close(0);
	}
	
	public void close(float delay) {
		if( _state == STATE_HIDE ) return;
		
		// Buttons go inactive at once so nothing can be pressed while hiding, and _f 1 makes the
		// hide start from full size even if a show was interrupted.
		deactivate();
		_finished = false;
		_hideSound = false;
		_f = 1;
		_delay = delay;
		_state = STATE_HIDE;
	}
	
	public void setChildPos(float height) {
		Vector3 pos;
		Vector4 clipRange;

		float sep = height / 2.0f;
		// delta is the height above MIN_HEIGHT, clamped so the clip height stays at least 1 and at
		// most maxHeight - MIN_HEIGHT.
		float delta = Mathf.Clamp(height - MIN_HEIGHT, 1, maxHeight - MIN_HEIGHT);
		float y = panel.clipSoftness.y - delta/2;
		clipRange = panel.clipRange;
		clipRange.y = y;	
		clipRange.w = delta;
		
		
		// Moving the panel by -y while centring the clip at y keeps the visible window centred at
		// 0 in the container: for height 326, delta is 200, the clip is 200 tall and the panel
		// shifts by 100 - softness.
		panel.transform.localPosition = new Vector3(0, -y, 0);
		panel.clipRange = clipRange;
		
		pos = title.transform.localPosition;
		title.transform.localPosition = pos;
		
		pos	= label.transform.localPosition;
		label.transform.localPosition = pos;	
		
		// At height 326 sep is 163, so top-anchored controls rise 100 above their scene position
		// and bottom-anchored ones drop 100 below.
		pos = _closePos;
		pos.y = sep - _closeDecal;
		closeBtn.contener.transform.localPosition = pos;
		
		pos = _promptPos;
		pos.y = _promptDecal - sep;
		promptBtn.contener.transform.localPosition = pos;
		
		pos = _validPos;
		pos.y = _validDecal - sep;
		validBtn.contener.transform.localPosition = pos;
		
		pos = _askPos;
		pos.y = _askDecal - sep;
		askBtn.contener.transform.localPosition = pos;
		
		pos = _starsPos;
		pos.y = sep - _starsDecal;
		stars.transform.localPosition = pos;
		
		pos = _newsPos;
		pos.y = _newsDecal - sep;
		newsBtn.contener.transform.localPosition = pos;
	}
	
	private void setButtonsAlpha(float alpha) {
		// newsBtn and the stars are not faded here.
		closeBtn.alpha = alpha;
		promptBtn.alpha = alpha;
		validBtn.alpha = alpha;
		askBtn.alpha = alpha;
	}
	
	private void resizeCollider() {		
		Vector3 center = _collider.center;
		_collider.center = center;
	}
	
	private void setContenerPos(float y) {
		Vector2 pos = panelContener.transform.localPosition;
		pos.y = y;
		panelContener.transform.localPosition = pos;
	}

	public enum DialogType {
		TYPE_NONE,
		TYPE_CLOSE,
		TYPE_PROMPT,
		TYPE_VALID,
		TYPE_ASK4RATE,
		TYPE_ABOUT
	}
	
	public void activate() {
		setActivated(true);
	}
	
	public void deactivate() {
		setActivated(false);
	}
	
	public void setActivated(bool active) {
		// Null entries in buttons are skipped, and the collider follows the same active flag.
		foreach( DialogButton button in buttons ) {
			if( button == null ) { continue; }
			button.setActivated(active);
		}
		
		_collider.enabled = active;
	}
	
	public static float ease(float f) {
		return ease (f, 0f, 1f, 1f);
	}
	
	public static float ease (float t, float b, float c, float d) {
		// Quadratic ease-in-out from b over change c across duration d: with d 1 and c 1, f 0.25
		// gives 0.125 and f 0.5 gives 0.5.
		if( (t/=d/2) < 1 ) {
			return c/2*t*t + b;
		}
		t -= 1;
		return -c/2 * (t*(t-2) - 1) + b;
	}
}

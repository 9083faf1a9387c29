using UnityEngine;


public class Loading : MonoBehaviour {

	public GUIStyle style;
	public Vector2 pos;

	public string[] descriptions; // title, description, title, description, ...

	License license;
	
	public float posForLevels; // distance from the top of the title shown on shorter screens
	public GUIStyle descriptionStyle;
	public GUIStyle titleStyle;
	public Vector2 descrSize;
	public float descrPos;
	string title, description;

	AndroidJavaObject activity;
	
	int lineMaxLen = 55; // max letters in opis line

	public float fontFactor = 0.003f;
	
	private float startLoadingAfter = -1;
	public void analyticsViewChange(int viewId)
	{
		string view;
		if(viewId==0)
			view="welcome";
		else if(viewId==1)
				view="level_choose";
			else if(viewId>1 && viewId<50)
				view="level_"+(viewId-1);
			else if(viewId==50)
				view="credits";
			else 
				view="unknown_id_"+viewId;
		analyticsSendViewNative(view);
	}
	
	private void analyticsSendViewNative(string viewName)
	{
	}
	
	public void analyticsEvent(string eventType)
	{
		analyticsSendEventNative(eventType);
	}
	
	private void analyticsSendEventNative (string eventType)
	{
	}
	
	public string getLevelTitle(int loadingLevel)
	{
		// Scene indexes 0 and 1 are menus, so scene 2 maps to the first title/description pair;
		// below 2 there is no entry and null is returned.
		loadingLevel-=2;
		if(loadingLevel<0)
			return null;
		// Pairs are stored flat: scene 4 becomes index 2, so title is descriptions[4] and
		// description descriptions[5].
		return descriptions[loadingLevel*2];
	}
	
	public string getLevelDescription(int loadingLevel)
	{
		loadingLevel-=2;
		if(loadingLevel<0)
			return null;
		return descriptions[loadingLevel*2+1];
	}
	
	void Awake () {
		// Wrapping runs in Awake so the stored strings are already split before any scene asks for
		// a title.
		divideLines();
		license = (License) gameObject.GetComponent(typeof(License));
	}
	
	void Start () {
		analyticsViewChange(Application.loadedLevel);
		gameObject.SetActive(false);
		// pos, descrPos, descrSize, posForLevels and fontFactor are authored as screen fractions
		// and overwritten with pixels here, so Start must run only once per instance.
		pos = new Vector2(Screen.width*pos.x, Screen.height*pos.y);
		descrPos = Screen.height*descrPos;
		descrSize=new Vector2(Screen.width*descrSize.x, Screen.height*descrSize.y);
		posForLevels*=Screen.height;
		// fontFactor becomes pixels per style unit: at 800 px height, 0.003 gives 2.4, so a font
		// size of 20 becomes 48.
		fontFactor=Screen.height*fontFactor;
		style.fontSize=(int)(style.fontSize*fontFactor);
		descriptionStyle.fontSize=(int)(descriptionStyle.fontSize*fontFactor);
		descriptionStyle.padding.top = (int)(descriptionStyle.padding.top*fontFactor);
		
		titleStyle.fontSize=(int)(titleStyle.fontSize*fontFactor);
		titleStyle.padding.top = (int)(titleStyle.padding.top*fontFactor);
	}
	
	bool levelLoading = false;
	int sceneNumber = 0;
	public void startLoading(int sn, bool isRestart) {
		
		Time.timeScale=1; //ba, value _must_ be set before leaving level, cause draw cycle between animDone and Application.LoadLevel
		gameObject.SetActive(true);
		if(sn>=2) {
			// Story art is numbered from 1, so scene 2 loads "story/p1".
			int storyLevel = sn-1;
			Texture2D background = (Texture2D) Resources.Load("story/p"+storyLevel);
			if(background!=null) {
				style.normal.background = background;
				levelLoading = true;
				style.alignment = TextAnchor.UpperCenter;
				style.padding.top = (int)posForLevels;
				title = getLevelTitle (sn);
				description = getLevelDescription (sn);
			}
		}
		else if(license != null)
		 	if(!license.licenseCheckSync())
		 		if(Application.loadedLevel!=0) // to prevent choosing lvl menu showing advert, but let newdialog click start ads from any other scene
					license.showAdvert();
		sceneNumber = sn;
		animate(1);
			// The one second covers the slide-in before the scene switch starts.
			startLoadingAfter = Time.time+1;
		if(sn>=2 && sn<50 && !isRestart)
		{
			// Level scenes reached fresh, not by restart, keep the story art up three more seconds
			// so it can be read.
			startLoadingAfter+=3;
		}
	}
	
	void Update() {
		if(startLoadingAfter>0 && Time.time>startLoadingAfter)
		{
			Application.LoadLevel(sceneNumber);
		}
		anim.update();	
	}
	
	SinMoveAnimator anim = new SinMoveAnimator();
	
	public void animate(float duration) {
		if(anim.currentAnimPos>0) {
			anim.currentAnimPos = 0;
			anim.startAnimation(duration, 0.5f, null);
		}
		else {
			anim.startAnimation(duration, null);
		}
		anim.update();
	}
	
	public void hide(float duration) {
		if(anim.currentAnimPos>0.9f) { // hidden
			return;
		}
		anim.currentAnimPos=1;
		anim.startAnimation(duration, 0, 0.49f, null);
	}
	
	void OnGUI () {	
		GUI.depth=0;
	
		// Animation value 0 leaves the label at pos.y; value 1 lifts it 1.2 screen heights, fully
		// off screen.
		float y = pos.y - anim.getValue()*Screen.height*1.2f;
		GUI.Label (new Rect(0,y,Screen.width,Screen.height), "LOADING...", style);
		if(levelLoading) {
			// Title and description share one rect; titleStyle and descriptionStyle padding keep
			// them apart.
			GUI.Label (new Rect(Screen.width/2-descrSize.x/2, y+descrPos, descrSize.x,descrSize.y), description, descriptionStyle);
			GUI.Label (new Rect(Screen.width/2-descrSize.x/2, y+descrPos, descrSize.x,descrSize.y), title, titleStyle);
		}
	}
	
	public void divideLines() {
		for(int i=0; i<descriptions.Length; i++)
			descriptions[i] = divideLine(descriptions[i], lineMaxLen);
	}
	
	/// <summary>
	/// Breaks are inserted by replacing nothing: a newline is inserted before the last space, so
	/// that space moves to the start of the next line. A line with no space to break at is broken
	/// inside the word, before the letter past the limit.
	/// </summary>
	public static string divideLine(string source, int lettersInLine ) {
		string result = source;
		int lastSpaceIndex = 0;
		int lettersPassed = 0;
		for(int pos =0; pos < result.Length; pos++)
		{
			if(result[pos] == '\n') {
				lastSpaceIndex = pos;
				lettersPassed=0;
			}
			else { 	
				lettersPassed++;
				if(result[pos] == ' ')
					lastSpaceIndex = pos;
				if(lettersPassed > lettersInLine)
				{
					if(result[lastSpaceIndex] != ' ')
						lastSpaceIndex = pos;
					// Letters after the break point carry over to the new line, e.g. limit 5 and a
					// space at 3 when pos is 6 leaves 3 counted.
					lettersPassed = pos-lastSpaceIndex; //calculation of lettersPassed for next line
					result = result.Insert(lastSpaceIndex,"\n");
				}
			}
		}
		return result;
	}
}

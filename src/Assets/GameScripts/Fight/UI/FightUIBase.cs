/*
 * Binds a match screen's widgets once at initialization. Each field is filled by looking up a
 * fixed child path under the given root, and the screen places itself on the middle canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class FightUIBase :UIBase
{
    public Transform Tran_UIRoot;	
	public Text Txt_ScoreToWin;	
	public Image Img_Pause;	
	public UIButton Btn_Pause;	
	public Image Img_scorelight;	
	public Image Img_scorelight1;	
	public Text Txt_ScoreUp;	
	public Text Txt_ScoreDown;	
	public Image Img_GoalUp;	
	public Image Img_GoalDown;	
	public GameObject Gobj_propTimer_up;	
	public Image Img_TimerUp;	
	public GameObject Gobj_propTimer_down;	
	public Image Img_TimerDown;	

    /// <summary>
    /// Calls the base first, then resolves every path. Transform.Find returns null for a missing
    /// child, so a renamed node makes the chained GetComponent or .gameObject call throw.
    /// </summary>
    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        
		Tran_UIRoot = uiRoot;	
		Txt_ScoreToWin = Tran_UIRoot.Find("ScoreToWin").GetComponent<Text>();	
		Img_Pause = Tran_UIRoot.Find("Pause").GetComponent<Image>();	
		// Same node as the pause image, so that one object must carry both an Image and a
		// UIButton.
		Btn_Pause = Tran_UIRoot.Find("Pause").GetComponent<UIButton>();	
		Img_scorelight = Tran_UIRoot.Find("scorelight").GetComponent<Image>();	
		Img_scorelight1 = Tran_UIRoot.Find("scorelight1").GetComponent<Image>();	
		Txt_ScoreUp = Tran_UIRoot.Find("ScoreUp").GetComponent<Text>();	
		Txt_ScoreDown = Tran_UIRoot.Find("ScoreDown").GetComponent<Text>();	
		Img_GoalUp = Tran_UIRoot.Find("GoalUp").GetComponent<Image>();	
		Img_GoalDown = Tran_UIRoot.Find("GoalDown").GetComponent<Image>();	
		Gobj_propTimer_up = Tran_UIRoot.Find("propTimer_up").gameObject;	
		// The timer images sit one level below their prop timer objects, so those parent paths
		// must stay in step.
		Img_TimerUp = Tran_UIRoot.Find("propTimer_up/TimerUp").GetComponent<Image>();	
		Gobj_propTimer_down = Tran_UIRoot.Find("propTimer_down").gameObject;	
		Img_TimerDown = Tran_UIRoot.Find("propTimer_down/TimerDown").GetComponent<Image>();	
				
    }

    public override EUICanvas GetUICanvas()
    {
       	return EUICanvas.Middle; 
    }
}

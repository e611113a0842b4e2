using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

#if UNITY_EDITOR
using UnityEditor;
#endif

public delegate void AlertViewCallback( int btn );

public struct VSMouse
{
    public float x;
    public float y;
    public bool up;
    public bool down;
    public bool move;
}

public class VSGui : MonoBehaviour
{
    
    static VSGui _instance;
    public static VSGui instance
    {
        get
        {
            return _instance;
        }
    }
    
    
    public Text[]       texts;
    public Rect[]       rects;
    public int[]        actions;
    public AlertView    av;
    
    public GUIStyle     guiStyle;
    public GUIStyle     guiStyleBack;
    
    
    public Vector2      mouseWithRatio;
    public VSMouse      mouseState;


    public GameObject[] textMeshPrefabs;
    public GameObject[] guiTextMeshPrefabs;
    
    public Vector2          pixelWorldScreenRatio;
    
	private VSButton        _currentButton;
    private int             _currentButtonAction;
	
	private float           _firstMousePosX;
    private float           _lastMousePosX;
	
    private float           _xDistance;
	
	private float           _timer;
	
	private bool            _hoverAButton;

	private Texture2D       _quadTexture;
	
	public bool             inAlertView = false;
	
	public Matrix4x4        originalGuiMatrix;

    void Awake()
    {
        if (_instance != null)
        {
            Destroy(this);
            return;
        }
        _instance = this;
        
        
        pixelWorldScreenRatio = getPixelRatio();
        
        _currentButton.action = -1;
        
        Debug.Log("World/Screen ratio : " + pixelWorldScreenRatio);

        originalGuiMatrix = GUI.matrix;

    }

    void Update()
    {
        _hoverAButton = false;
        mouseWithRatio.x = Input.mousePosition.x / VSAnimation.instance.ratioW - VSAnimation.instance.offsetX;
        mouseWithRatio.y = (Screen.height - Input.mousePosition.y) / VSAnimation.instance.ratioH - VSAnimation.instance.offsetY;
        mouseState.x = mouseWithRatio.x;
        mouseState.y = mouseWithRatio.y;


        if (Input.GetMouseButtonDown(0))
        {
            mouseState.down = true;
            // A new touch forgets the button pressed by the last one.
            _currentButtonAction = -1;
            mouseState.up = false;
        }

        if (Input.GetMouseButtonUp(0))
        {
            mouseState.down = false;
            mouseState.up = true;
        }
    }


    IEnumerator OnPostRender()
    {

        if (_currentButton.action != -1 && _currentButton.buttonRect.Contains(mouseWithRatio))
        {
            yield return new WaitForEndOfFrame();
            VSAnimation.instance.NorriliaAnimation(20, mouseWithRatio.x, mouseWithRatio.y, 12, false, false, 255, 0, 100, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        }
    }

    public void DrawQuad(Rect position, Color color) {
        GUI.matrix = Matrix4x4.TRS(new Vector3(VSAnimation.instance.ratioW, VSAnimation.instance.ratioW), Quaternion.identity,new Vector3(VSAnimation.instance.ratioW, VSAnimation.instance.ratioW, 1));

        // One texture serves every call; only its colour changes.
        if (_quadTexture == null)
            _quadTexture = new Texture2D(1,1);
        _quadTexture.SetPixel(0,0,color);
        _quadTexture.Apply();
        GUI.skin.box.normal.background = _quadTexture;
        GUI.Box(position, GUIContent.none);
     }

    public void VSLabel(float x, float y, int fontSize, string text, TextAnchor anchor, Color color, bool shadow)
    {
        fontSize = (int)(fontSize / 1.25f);
        
        GUI.matrix = Matrix4x4.TRS(new Vector3(VSAnimation.instance.ratioW, VSAnimation.instance.ratioW), Quaternion.identity, new Vector3(VSAnimation.instance.ratioW / 2, VSAnimation.instance.ratioW / 2, 1)); 

        guiStyle.fontSize = fontSize * 2;
        guiStyle.alignment = anchor;
        guiStyle.normal.textColor = color;

        guiStyleBack.font = guiStyle.font;
        guiStyleBack.fontSize = fontSize * 2;
        guiStyleBack.alignment = anchor;
        guiStyleBack.normal.textColor = new Color(0.23529412f, 0.105882354f, 0f, color.a);
        if (shadow)
        {
            GUI.Label(new Rect((x + VSAnimation.instance.offsetX + 1) * 2, (5 + y + VSAnimation.instance.offsetY + 2) * 2, text.Length, fontSize), text, guiStyleBack);
            GUI.Label(new Rect((x + VSAnimation.instance.offsetX + 1) * 2, (5 + y + VSAnimation.instance.offsetY + 1) * 2, text.Length, fontSize), text, guiStyleBack);
            GUI.Label(new Rect((x + VSAnimation.instance.offsetX - 1) * 2, (5 + y + VSAnimation.instance.offsetY - 1) * 2, text.Length, fontSize), text, guiStyleBack);
            GUI.Label(new Rect((x + VSAnimation.instance.offsetX - 1) * 2, (5 + y + VSAnimation.instance.offsetY + 1) * 2, text.Length, fontSize), text, guiStyleBack);
            GUI.Label(new Rect((x + VSAnimation.instance.offsetX + 1) * 2, (5 + y + VSAnimation.instance.offsetY - 1) * 2, text.Length, fontSize), text, guiStyleBack);
        }
        GUI.Label(new Rect((x + VSAnimation.instance.offsetX) * 2, (5 + y + VSAnimation.instance.offsetY) * 2, text.Length, fontSize), text, guiStyle);
    }

    public void VSLabel(float x, float y, int fontSize, string text, TextAnchor anchor, Color color) {
        VSLabel(x, y, fontSize, text, anchor, color, true);
    }

    public void VSLabel(float x, float y, int fontSize, string text) {
        VSLabel(x, y, fontSize, text, TextAnchor.MiddleCenter, Color.white, true);
    }

    public void VSLabel(float x, float y, int fontSize, string text, TextAnchor anchor) {
        VSLabel(x, y, fontSize, text, anchor, Color.white, true);
    }

    public void VSLabel(float x, float y, int fontSize, string text, Color color) {
        VSLabel(x, y, fontSize, text, TextAnchor.MiddleCenter, color, true);
    }

    public bool AnyAction()
    {
        return (Input.anyKey || Input.touchCount > 0);
    }

    public bool HoverButton(VSButton button)
    {
        return button.buttonRect.Contains(mouseWithRatio);
    }

    public bool Button(VSButton button)
    {
        if(inAlertView)
            return false;
        _hoverAButton = false;

        if(Input.touchCount == 0)
            return false;
        
        if(Input.touches[0].phase == TouchPhase.Began)
        {
            if(button.buttonRect.Contains(mouseWithRatio)) 
                _currentButtonAction = button.action;

        }
        else if(Input.touches[0].phase == TouchPhase.Moved || Input.touches[0].phase == TouchPhase.Stationary)
        {
            if(button.buttonRect.Contains(mouseWithRatio) && _currentButtonAction == button.action)
            {
#if UNITY_EDITOR
                VSAnimation.instance.NorriliaAnimation(20, mouseWithRatio.x, mouseWithRatio.y, 12, false, false, 255, 0, 100, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
#else
                VSAnimation.instance.NorriliaAnimation(20, mouseWithRatio.x, -mouseWithRatio.y, 12, false, false, 255, 0, 100, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
#endif
            }
        }
        else if(Input.touches[0].phase == TouchPhase.Ended)
        {
            if(button.buttonRect.Contains(mouseWithRatio) && _currentButtonAction == button.action)
            {                
                return true;
            }
        }

        return false;
    }

    public void ButtonWithAction(VSButton button)
    {
        if(inAlertView)
            return;

        _hoverAButton = false;

        if(Input.touchCount == 0)
            return;
        
        if(Input.touches[0].phase == TouchPhase.Began)
        {
            if(button.buttonRect.Contains(mouseWithRatio)) 
                _currentButtonAction = button.action;

        }
        else if(Input.touches[0].phase == TouchPhase.Moved || Input.touches[0].phase == TouchPhase.Stationary)
        {
            if(button.buttonRect.Contains(mouseWithRatio) && _currentButtonAction == button.action)
            {
#if UNITY_EDITOR
                VSAnimation.instance.NorriliaAnimation(20, mouseWithRatio.x, mouseWithRatio.y, 12, false, false, 255, 0, 100, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
#else
                VSAnimation.instance.NorriliaAnimation(20, mouseWithRatio.x, -mouseWithRatio.y, 12, false, false, 255, 0, 100, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
#endif
            }
        }
        else if(Input.touches[0].phase == TouchPhase.Ended)
        {
            if(button.buttonRect.Contains(mouseWithRatio) && _currentButtonAction == button.action)
            {
                ButtonPressed(button.action);
                return;
            }
        }
    }

    public static void ButtonPressed(int action)
    {
        switch (action)
        {
            case -1:
                Application.OpenURL("https://www.facebook.com/examplepublisher");
                break;
            case -3:
                VSLocalization.instance.currentLang = VSLocalization.instance.currentLang + 1;
                xGameVar.GameLanguage = (int)VSLocalization.instance.currentLang;
                break;
            case -4:
                if (xGameVar.Son == 0)
                {
                    xGameVar.Son = 100;
                }
                else
                {
                    xGameVar.Son = 0;
                }
                
                VSAudio.instance.NorriliaVolumeSounds(xGameVar.Son);
                break;
            case -5:
                if (xGameVar.Music == 0)
                {
                    xGameVar.Music = 100;
                }
                else
                {
                    xGameVar.Music = 0;
                }
                
                VSAudio.instance.NorriliaVolumeMusic(xGameVar.Music);
                break;
            case -6:
                GameManager.ResetGame();
                break;
            default:
                if (action >= 0)
                {
                    ScenesManager.instance.currentScene = action;
                }
                break;
        }
    }

    public bool HorizontalScrollZone(Rect zone, ref float result, float limit = 99999)
    {
		if(inAlertView)
			return true;
        
        limit = -limit;
        if (Input.touchCount != 0)
        {

            if (Input.touches[0].phase == TouchPhase.Began)
            {
                _lastMousePosX = Input.mousePosition.x;
                _firstMousePosX = Input.mousePosition.x;
                _timer = 0;
            }
            else if (Input.touches[0].phase == TouchPhase.Moved || Input.touches[0].phase == TouchPhase.Stationary)
            {

                if (zone.Contains(mouseWithRatio))
                {
                    if (_lastMousePosX != Input.mousePosition.x)
                    {
                        _xDistance = Input.mousePosition.x - _lastMousePosX;
                        result = result + _xDistance * pixelWorldScreenRatio.x;
                    }
                    _lastMousePosX = Input.mousePosition.x;
                }
                _timer += Time.deltaTime;
            }
            else if (Input.touches[0].phase == TouchPhase.Ended)
            {
                if (Input.mousePosition.x - _lastMousePosX == 0)
                {
                    _xDistance = 0;
                }
                if(_timer <= 0.2f) {
                    if(Mathf.Abs(_firstMousePosX - Input.mousePosition.x) < 5) {
                        _xDistance = 0;
                        return false;
                    }
                }
            }
        }
        else
        {
            if (result >= 0)
            {
                result = Mathf.MoveTowards(result, 0, result * 10 * Time.deltaTime);
            }
            else if (result <= limit)
            {
                result = Mathf.MoveTowards(result, limit, (limit - result + 1) * 10 * Time.deltaTime);
            }
            else if (_xDistance != 0 && result <= 0)
            {
                result = result + _xDistance * .4f;
                _xDistance -= _xDistance * 4 * Time.deltaTime;
                if (_xDistance >= -1 && _xDistance <= 1)
                {
                    _xDistance = 0;
                }
            }
        }

        return true;
    }

    Vector3 getPixelRatio()
    {
        Vector3 screenPoint = Camera.main.WorldToScreenPoint(transform.position);
        if (screenPoint.x > 0)
        {
            screenPoint -= Vector3.right;
        }
        else
        {
            screenPoint += Vector3.right;
        }

        if (screenPoint.y > 0)
        {
            screenPoint -= Vector3.up;
        }
        else
        {
            screenPoint += Vector3.up;
        }

        Vector3 screenPoint2 = Camera.main.ScreenToWorldPoint(screenPoint);

        return Camera.main.transform.InverseTransformPoint(transform.position) - Camera.main.transform.InverseTransformPoint(screenPoint2);
    }

    
    public void AlertView(int nButton, string title, string message, AlertViewCallback callback, string btn1, string btn2 = "")
    {
        av.nButton = nButton;
        av.title = title;
        av.message = message;
        av.callback = callback;
        av.btn1 = btn1;
        av.btn2 = btn2;
        av.enabled = true;
        inAlertView = true;
    }
}

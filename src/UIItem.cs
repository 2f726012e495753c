using UnityEngine;
using GetOffMyLawn;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Reflection;
using System;

/// <summary>
/// UI item.
/// </summary>
public abstract class UIItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

    public Text Txt;
    RectTransform m_DraggingPlane;
    /// <summary>
    /// newItem is the temporary copy that follows the pointer during a drag. It is destroyed on
    /// drop or after snapping back.
    /// </summary>
    protected UIItem newItem;
    bool _isNew = false;
    bool isParent = false;
    Vector3 posStartDrag;
    bool _throwable = false;
    bool _showDescription = false;
    public string imgName;

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="UIItem"/> is active.
    /// </summary>
    /// <value><c>true</c> if active; otherwise, <c>false</c>.</value>
    public bool Active
    {
        get{ return this.gameObject.activeSelf; }
        set{ this.gameObject.SetActive (value);}
    }

    /// <summary>
    /// Gets or sets the value.
    /// </summary>
    /// <value>The value.</value>
    public int Value
    {
        // The count is stored only as label text. Text that does not parse reads as 0, and that
        // blocks dragging.
        get{ 
            int val = 0;
            try {
                val = int.Parse (Txt.text);
            } catch (Exception ) {}
                return val; 
        }
        set{ 
            // Negative values are stored as 0. A Shotgun icon shows no number.
            Txt.text = Mathf.Clamp(value,0, int.MaxValue).ToString ();
            if (GetItemType ().ToLower() == Weapon.Types.Shotgun.ToString ().ToLower ()) {
                Txt.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is throwable.
    /// </summary>
    /// <value><c>true</c> if this instance is throwable; otherwise, <c>false</c>.</value>
    public bool Throwable
    {
        get{ return _throwable;}
        set{ _throwable = value; }
    }

    /// <summary>
    /// Gets a value indicating whether this <see cref="UIItem"/> is new.
    /// </summary>
    /// <value><c>true</c> if is new; otherwise, <c>false</c>.</value>
    public bool IsNew
    {
        get{ return _isNew; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="UIItem"/> show description.
    /// </summary>
    /// <value><c>true</c> if show description; otherwise, <c>false</c>.</value>
    public bool ShowDescription
    {
        get{ return _showDescription; }
        set{ _showDescription = value; }
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        EventDispatcher.GetInstance ().OnUpdateUICircle += HandleUpdateAmount;
    }

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    void OnDestroy()
    {
        EventDispatcher.GetInstance ().OnUpdateUICircle -= HandleUpdateAmount;
        GetComponent <Button> ().onClick.RemoveAllListeners ();
    }

    /// <summary>
    /// Handles the update amount.
    /// </summary>
    /// <param name="type">Type.</param>
    /// <param name="amount">Amount.</param>
    void HandleUpdateAmount (string type, int amount)
    {
        // A substring match on lower case, so one update can reach every item whose type name it
        // contains.
        if (type.ToLower ().Contains (GetItemType().ToLower())) {
            Value += amount;
        }
    }

    #region Handeling behaviour

    /// <summary>
    /// Sets as new.
    /// </summary>
    public void SetAsNew()
    {
        // A new gift is clickable, not draggable, until a container calls SetAsParent.
        _isNew = true;
        isParent = false;

        GetComponent<Button> ().onClick.AddListener (() => {
            Clicked ();
        });

        //add tap check
        EventTrigger trigger = this.gameObject.AddComponent<EventTrigger>();
        // PointerDown and PointerUp set and clear GameManager.Instance.TapGift while a gift is
        // pressed.
        trigger.delegates = new System.Collections.Generic.List<EventTrigger.Entry>();
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback = new EventTrigger.TriggerEvent ();
        UnityEngine.Events.UnityAction<BaseEventData> callback = new UnityEngine.Events.UnityAction<BaseEventData>((BaseEventData)=> {
            GameManager.Instance.TapGift = true;
        });
        entry.callback.AddListener(callback);
        trigger.delegates.Add(entry);

        EventTrigger.Entry entry2 = new EventTrigger.Entry();
        entry2.eventID = EventTriggerType.PointerUp;
        entry2.callback = new EventTrigger.TriggerEvent ();
        UnityEngine.Events.UnityAction<BaseEventData> callback2 = new UnityEngine.Events.UnityAction<BaseEventData>((BaseEventData)=> {
            GameManager.Instance.TapGift = false;
        });
        entry2.callback.AddListener(callback2);
        trigger.delegates.Add(entry2);
    }

    /// <summary>
    /// Sets as parent.
    /// </summary>
    public void SetAsParent()
    {
        isParent = true;
        _isNew = false;
    }

    /// <summary>
    /// Clicked this instance.
    /// </summary>
    void Clicked()
    {
        if (_showDescription) {
            // Substring(2) drops the two-character prefix such as "d_" or "e_", which leaves the
            // type name.
            EventDispatcher.GetInstance ().TriggerShowMsgBox (imgName.Substring (2), string.Empty);
        }

        if (this.GetComponent<UIWeapon> () != null) {            
            System.Type type = typeof(Armory);
            // The Armory or Shop field is looked up by the enum name, so each field must be named
            // exactly as its type value.
            FieldInfo fieldInfo = type.GetField (this.GetComponent<UIWeapon> ().Type.ToString ());
            Weapon weapon = (Weapon)fieldInfo.GetValue (DataStorage.Instance.SavedArmory);
            weapon.WasShowed = true;
        } else if (this.GetComponent<UIExplosive> () != null) {
            System.Type type = typeof(Armory);
            FieldInfo fieldInfo = type.GetField (this.GetComponent<UIExplosive> ().Type.ToString ());
            Explosive explosive = (Explosive)fieldInfo.GetValue (DataStorage.Instance.SavedArmory);
            explosive.WasShowed = true;
        } else if (this.GetComponent<UIDefence> () != null) {
            System.Type type = typeof(Armory);
            FieldInfo fieldInfo = type.GetField (this.GetComponent<UIDefence> ().Type.ToString ());
            Defence defence = (Defence)fieldInfo.GetValue (DataStorage.Instance.SavedArmory);
            defence.WasShowed = true;
        } else if(this.GetComponent<UIShopItem>() != null) {
            System.Type type = typeof(Shop);
            FieldInfo fieldInfo = type.GetField (this.GetComponent<UIShopItem> ().Type.ToString ());
            ShopItem shopItem = (ShopItem)fieldInfo.GetValue (DataStorage.Instance.SavedShop);
            shopItem.WasShowed = true;
        }

        // Clicking hands the gift to the containers and bars. Listeners are then cleared, so a
        // second click does nothing.
        EventDispatcher.GetInstance().TriggerNewGiftAdded(this);
        GetComponent <Button> ().onClick.RemoveAllListeners ();
    }

    /// <summary>
    /// Raises the begin drag event.
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnBeginDrag(PointerEventData eventData)
    {
        // Only parent icons with a nonzero count that are throwable can start a drag. The same
        // guard repeats in every drag callback.
        if (!isParent || Value == 0 || !_throwable) {
            return;
        }

        //init
        UIRootIngame uiRoot = transform.parent.parent.GetComponent<UIRootIngame> ();

        newItem = Instantiate (this) as UIItem;
        // The dragged copy shows no number, and it is placed last so it draws on top.
        newItem.Txt.text = string.Empty;
        newItem.transform.SetParent (uiRoot.transform, false);
        newItem.transform.SetAsLastSibling ();
        m_DraggingPlane = transform as RectTransform;
        SetDraggedPosition(eventData);
        // The start position is recorded so a rejected drop can tween back to it.
        posStartDrag = newItem.transform.localPosition;
    }

    /// <summary>
    /// Raises the drag event.
    /// </summary>
    /// <param name="data">Data.</param>
    public void OnDrag(PointerEventData data)
    {
        if (!isParent || Value == 0 || !_throwable) {
            return;
        }

        if (newItem != null) {
            SetDraggedPosition(data);
        }
    }

    /// <summary>
    /// Sets the dragged position.
    /// </summary>
    /// <param name="data">Data.</param>
    void SetDraggedPosition(PointerEventData data)
    {
        if (!isParent || Value == 0 || !_throwable) {
            return;
        }

        // The plane follows the UI element under the pointer, so the copy keeps that element's
        // rotation.
        if (data.pointerEnter != null && data.pointerEnter.transform as RectTransform != null) {
            m_DraggingPlane = data.pointerEnter.transform as RectTransform;
        }

        var rt = newItem.GetComponent<RectTransform>();
        Vector3 globalMousePos;

        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(m_DraggingPlane, data.position, data.pressEventCamera, out globalMousePos)) {
            rt.position = globalMousePos;
            rt.rotation = m_DraggingPlane.rotation;
        }
    }

    /// <summary>
    /// Raises the end drag event.
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnEndDrag(PointerEventData eventData)
    {

        if (!isParent || Value == 0 || !_throwable) {
            return;
        }

        //calulate world touch point
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // A drop counts only inside the active zone and outside the bulldozer span. Otherwise the
        // copy eases back and is destroyed.
        if (Utils.InActiveZone () && !XOverlaysBuldozer(mousePos.x)) {            
            //clamp height
            float hRef = Utils.ClampHeight (mousePos.y);
            //calculate touch point
            Vector3 touchPoint = new Vector3 (mousePos.x, hRef, hRef + 0f - 4.0f);

            //we are in throwable area
            TouchUp (touchPoint);
            Destroy (newItem.gameObject);
        } else {
            iTween.MoveTo (newItem.gameObject, iTween.Hash (
                "x", posStartDrag.x,
                "y", posStartDrag.y,
                "islocal", true,
                "time", 0.3f,
                "oncomplete", "Complete",
                "oncompleteparams", newItem.gameObject,
                "oncompletetarget", this.gameObject,
                "easetype", iTween.EaseType.easeOutBack));
        }                    
    }

    /// <summary>
    /// Checks whether the x coordinate lies over the buldozer.
    /// </summary>
    /// <param name="x">The x coordinate.</param>
    bool XOverlaysBuldozer(float x)
    {
        //we can not throw any boomb or defence to area left of buldozer and on top of it.
        if (GetItemType () == Explosive.Types.Grenade.ToString () ||
            GetItemType () == Explosive.Types.Molotov.ToString ()) {
            // Grenades and Molotovs may land over the bulldozer. Every other item is checked.
            return false;
        }

        GameObject foGObj = GameObject.FindGameObjectWithTag ("FrontLimmit");
        GameObject roGObj = GameObject.FindGameObjectWithTag ("RearLimmit");
        // When either limit tag is missing, every x is allowed.
        if (foGObj == null || roGObj == null) {
            return false;
        }

        float front = foGObj.transform.position.x;
        float rear = roGObj.transform.position.x;

        // The range is exclusive, so a drop exactly on a limit is allowed.
        return (x < rear && x > front);
    }

    void Complete(GameObject item)
    {
        Destroy (item);
    }

    #endregion

    protected abstract string GetItemType ();
    protected abstract void TouchUp (Vector3 touchPoint);

}

/*
 * Keeps the player's chosen ball and table skins and the lists of unlocked skins in PlayerPrefs,
 * and applies them to the fight scene. Initialize caches renderers under the FightRoot object and
 * then loads saved ids into config records, so it must run before SetPlayerAndBallSkin or any
 * other method that reads those records or renderers. Selecting or unlocking a skin writes back to
 * PlayerPrefs at once, but the scene only changes when SetPlayerAndBallSkin or RefreshTableSkin
 * runs. LoadTable instantiates a table prefab, and RefreshTableSkin swaps its background, mask
 * colours and wall sprites to match TableSkinData. Ball skins are instantiated once per id and
 * later only re-activated.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using Fight;

public class SkinManager : Singleton<SkinManager> {
    /// <summary>
    /// Path templates for ResourceManager; {0} receives a sprite, prefab or source name from
    /// config, e.g. a sprite name "x" loads from "Skin/x".
    /// </summary>
    private const string PATH_SKIN = "Skin/{0}";
    
    private const string PATH_FIGHT_PREFAB = "Prefabs/Fight/{0}";

    private const string PATH_BALL_PREFAB = "Prefabs/BallSkins/{0}";
    private const string PATH_BALL_PREFAB_UI = "Prefabs/BallSkins/UI/Ball_1";
    
    private const string OLD_BALL_SKIN_KEY = "BALL_SKIN_KEY";
    /// <summary>
    /// Selected skin ids are stored as ints; unlocked lists are stored as comma-joined strings
    /// under the GOT_ keys.
    /// </summary>
    private const string BALL_SKIN_KEY = "NEW_BALL_SKIN_KEY";
    private const string TABLE_SKIN_KEY = "TABLE_SKIN_KEY";

    private const string GOT_BALL_SKIN_KEY = "GOT_BALL_SKIN_KEY";
    private const string GOT_TABLE_SKIN_KEY = "GOT_TABLE_SKIN_KEY";

    public string BallSpriteName { get; private set; }

    /// <summary>记录当前桌面类型</summary>
    public string TableName { get; private set; }

    private SpriteRenderer _ballSprite;
    private Transform _ballTrans;
    private SpriteRenderer _player1Sprite;
    private SpriteRenderer _player2Sprite;
    private SpriteRenderer _player1LightSprite;
    private SpriteRenderer _player2LightSprite;
    private StringBuilder _stringBuilder;
    public List<uint> HasGotBallSkins;
    public List<uint> HasGotTableSkins;
    public BallSkin BallSkinData { get; private set; }
    public TableSkin TableSkinData { get; private set; }
    
    /// <summary>
    /// Ball skin instances created under the ball transform, keyed by skin id so each skin is
    /// instantiated at most once and afterwards only activated.
    /// </summary>
    private Dictionary<uint, GameObject> _existedBallSkins = new Dictionary<uint, GameObject>();
    
    public void Initialize()
    {
        // The scene must contain a root object FightRoot with children ball, player1 and player2,
        // each player having a Light child; a missing object makes this chain throw before
        // InitData runs.
        Transform fightRoot = GameObject.Find("/FightRoot").transform;
        _ballTrans = fightRoot.Find("ball").transform;
        _ballSprite = fightRoot.Find("ball").GetComponent<SpriteRenderer>();
        _player1Sprite = fightRoot.Find("player1").GetComponent<SpriteRenderer>();
        _player2Sprite = fightRoot.Find("player2").GetComponent<SpriteRenderer>();
        _player1LightSprite = fightRoot.Find(string.Format("{0}/Light", "player1")).GetComponent<SpriteRenderer>();
        _player2LightSprite = fightRoot.Find(string.Format("{0}/Light", "player2")).GetComponent<SpriteRenderer>();
        InitData();
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    private void InitData()
    {
        InitBallSkinData();
        InitTableSkinData();
    }

    /// <summary>
    /// 初始化球皮肤数据
    /// </summary>
    private void InitBallSkinData()
    {
        // Falls back to the default skin id when nothing was saved; the stored int is cast to uint
        // for the config lookup.
        uint ballId = (uint)PlayerPrefs.GetInt(BALL_SKIN_KEY, GlobalConst.PLAYER_DEFAULT_BALL_SKIN);
        BallSkinData = Singleton<ConfigManager>.Instance.BallSkin.GetData(ballId);
        // The unlocked list falls back to the default list string when the key has never been
        // written.
        HasGotBallSkins = ConfigParse.ToUintList(PlayerPrefs.GetString(GOT_BALL_SKIN_KEY, GlobalConst.PLAYER_DEFAULT_BALL_SKIN_LIST), ',');
    }

    /// <summary>
    /// 初始化桌面皮肤数据
    /// </summary>
    private void InitTableSkinData()
    {
        uint tableId = (uint)PlayerPrefs.GetInt(TABLE_SKIN_KEY, GlobalConst.PLAYER_DEFAULT_TABLE_SKIN);
        TableSkinData = Singleton<ConfigManager>.Instance.TableSkin.GetData(tableId);
        HasGotTableSkins = ConfigParse.ToUintList(PlayerPrefs.GetString(GOT_TABLE_SKIN_KEY, GlobalConst.PLAYER_DEFAULT_TABLE_SKIN_LIST), ',');
    }

    /// <summary>
    /// 保存球皮肤数据
    /// </summary>
    private void SaveBallSkinData()
    {
        // Only the id is persisted; the full record is looked up from config again on the next
        // InitBallSkinData.
        PlayerPrefs.SetInt(BALL_SKIN_KEY, (int)BallSkinData.ID);
    }

    /// <summary>
    /// 保存桌面皮肤数据
    /// </summary>
    private void SaveTableSkinData()
    {
        PlayerPrefs.SetInt(TABLE_SKIN_KEY, (int)TableSkinData.ID);
    }

    /// <summary>
    /// 保存已经解锁的球
    /// </summary>
    private void SaveBallListData()
    {
        SaveList(GOT_BALL_SKIN_KEY, HasGotBallSkins);
    }

    /// <summary>
    /// 保存已经解锁的桌面
    /// </summary>
    private void SaveTableListData()
    {
        SaveList(GOT_TABLE_SKIN_KEY, HasGotTableSkins);
    }

    /// <summary>
    /// Writes each id followed by a comma, e.g. [1, 4] becomes "1,4,", and an empty list writes an
    /// empty string; one StringBuilder is reused and cleared by setting Length to 0.
    /// </summary>
    private void SaveList(string key, List<uint> list)
    {
        if (_stringBuilder == null)
        {
            _stringBuilder = new StringBuilder();
        }
        _stringBuilder.Length = 0;
        for (int i = 0; i < list.Count; i++)
        {
            _stringBuilder.Append(list[i].ToString());
            _stringBuilder.Append(',');
        }
        PlayerPrefs.SetString(key, _stringBuilder.ToString());
    }

    /// <summary>
    /// 设置当前球的皮肤
    /// </summary>
    /// <param name="id"></param>
    public void SetCurBallSkin(uint id)
    {
        // Replaces the record and saves immediately; the ball in the scene is only swapped on the
        // next SetPlayerAndBallSkin.
        BallSkinData = Singleton<ConfigManager>.Instance.BallSkin.GetData(id);
        SaveBallSkinData();
    }

    /// <summary>
    /// 设置当前桌面的皮肤
    /// </summary>
    /// <param name="id"></param>
    public void SetCurTableSkin(uint id)
    {
        TableSkinData = Singleton<ConfigManager>.Instance.TableSkin.GetData(id);
        SaveTableSkinData();
    }

    /// <summary>
    /// 判断球皮肤是否解锁
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool IsBallSkinUnlock(uint id)
    {
        return HasGotBallSkins.Contains(id);
    }

    /// <summary>
    /// 判断桌面皮肤是否解锁
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool IsTableSkinUnlock(uint id)
    {
        return HasGotTableSkins.Contains(id);
    }

    /// <summary>
    /// 解锁球皮肤
    /// </summary>
    public void UnlockBallSkin(uint id)
    {
        // The Contains check keeps the list free of duplicates and skips the PlayerPrefs write
        // when nothing changed.
        if (!HasGotBallSkins.Contains(id))
        {
            HasGotBallSkins.Add(id);
            SaveBallListData();
        }
    }

    /// <summary>
    /// 解锁桌面皮肤
    /// </summary>
    /// <param name="id"></param>
    public void UnlockTableSkin(uint id)
    {
        if (!HasGotTableSkins.Contains(id))
        {
            HasGotTableSkins.Add(id);
            SaveTableListData();
        }
    }

    /// <summary>
    /// 设置球和人的皮肤
    /// </summary>
    public void SetPlayerAndBallSkin()
    {
        // Player and light sprites come from the table skin record, not from the ball skin.
        SetBallSkin();
        SetSprite(_player1Sprite, TableSkinData.Player1);
        SetSprite(_player2Sprite, TableSkinData.Player2);
        SetSprite(_player1LightSprite, TableSkinData.PlayerLight1);
        SetSprite(_player2LightSprite, TableSkinData.PlayerLight2);
    }


    private void SetSprite(SpriteRenderer spriteRenderer, string sptName)
    {
        // A name that ConfigParse.StringIsNull rejects hides the renderer instead of loading a
        // sprite.
        if (ConfigParse.StringIsNull(sptName))
        {
            spriteRenderer.enabled = false;
            return;
        }
        else
        {
            spriteRenderer.enabled = true;
            // Loads only when the current sprite's name differs, so reapplying the same skin costs
            // no resource load.
            if (spriteRenderer.sprite.name != sptName)
            {
                spriteRenderer.sprite = LoadSkinSpt(sptName);
            }
        }
    }

    private void SetBallSkin()
    {
        // Hides every child of the ball, including skins shown earlier, so only the current skin
        // is visible afterwards.
        for (int i = 0; i < _ballTrans.childCount; i++)
        {
            _ballTrans.GetChild(i).gameObject.SetActive(false);
        }

        if (!_existedBallSkins.ContainsKey(BallSkinData.ID))
        {
            GameObject go = GetBallSkinObj(BallSkinData.SourceName);
            GameObject newGo = CommonFunction.InstantiateGameObject(go, _ballTrans);
            // Puts the mesh on the "Fight" sorting layer at order 11, which decides how it draws
            // relative to the scene's sprites.
            newGo.GetComponent<MeshRenderer>().sortingLayerName = "Fight";
            newGo.GetComponent<MeshRenderer>().sortingOrder = 11;
            _existedBallSkins.Add(BallSkinData.ID, newGo);
        }

        _existedBallSkins[BallSkinData.ID].SetActive(true);
    }
    

	public TableControl LoadTable(string tableName) {
        TableName = tableName;
        // The table prefab comes from Prefabs/Fight/<tableName> and is instantiated with no
        // parent; InitWallComp runs before RefreshTableSkin, which reads tableControl.Walls.
        GameObject go = MonoSingleton<ResourceManager>.Instance.Load<GameObject>(string.Format(PATH_FIGHT_PREFAB, TableName));
        GameObject newGo = CommonFunction.InstantiateGameObject(go, null);
        TableControl tableControl = newGo.GetComponent<TableControl>();
        tableControl.InitWallComp();
        RefreshTableSkin(tableControl);
        return tableControl;
    }
	
    /// <summary>
    /// 刷新桌面皮肤和墙壁皮肤
    /// </summary>
    public void RefreshTableSkin(TableControl tableControl)
    {
        //如果没有变化就不刷新
        if (tableControl.CurTableSkinID == TableSkinData.ID)
        {
            return;
        }

        // The previous background instance is destroyed before the new one is created, so one skin
        // object at most hangs under the table.
        if (tableControl.CurTableSkinObj != null)
        {
            Object.Destroy(tableControl.CurTableSkinObj);
        }
        // BgSource resolves through the same Prefabs/Fight path as tables; the new id and instance
        // are recorded on tableControl so the next refresh can compare ids and destroy this
        // object.
        GameObject go = MonoSingleton<ResourceManager>.Instance.Load<GameObject>(string.Format(PATH_FIGHT_PREFAB, TableSkinData.BgSource));
        GameObject newGo = CommonFunction.InstantiateGameObject(go, tableControl.transform);
        tableControl.CurTableSkinID = TableSkinData.ID;
        tableControl.CurTableSkinObj = newGo;
        tableControl.InitEffectComp(newGo);
        //修改颜色
        SpriteRenderer[] sr = tableControl.transform.Find("ColorMask").GetComponentsInChildren<SpriteRenderer>();
        // Every SpriteRenderer under the table's ColorMask child is tinted with the skin's
        // background colour; the table prefab must have that child.
        if (sr != null && sr.Length > 0)
        {
            for (int i = 0; i < sr.Length; i++)
            {
                sr[i].color = TableSkinData.mBgColor;
            }
        }
        //刷新皮肤
        for (int i = 0; i < tableControl.Walls.Length; i++)
        {
            SetWallSkin(tableControl.Walls[i]);
        }
    }

    private void SetWallSkin(WallControl wall)
    {
        // The wall colour enum value indexes both arrays, so each needs an entry for every colour
        // used by walls, e.g. a value of 2 reads the third entry of each.
        string wallSprite = TableSkinData.WallSprites[(int)wall.WallCollor];
        string lightSprite = TableSkinData.LightSprites[(int)wall.WallCollor];
        wall.SetSkin(wallSprite, lightSprite);
    }
    
    public Sprite LoadSkinSpt(string name)
    {
        return MonoSingleton<ResourceManager>.Instance.LoadSprite(string.Format(PATH_SKIN, name));
    }

    /// <summary>
    /// Loaded lazily by GetBallSkinObjForUI on first use and then reused.
    /// </summary>
    SkinConfigAsset _ballSkinAsset;
    
    public GameObject GetBallSkinObj(string name)
    {
        // Returns the loaded prefab without instantiating it; SetBallSkin does the instantiation.
        return MonoSingleton<ResourceManager>.Instance.Load<GameObject>(string.Format(PATH_BALL_PREFAB, name));
    }
    /// <summary>
    /// 获取用于界面显示的小球
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public GameObject GetBallSkinObjForUI(string name)
    {
        if (_ballSkinAsset == null)
        {
            _ballSkinAsset = MonoSingleton<ResourceManager>.Instance.Load<SkinConfigAsset>("Prefabs/BallSkins/SkinAsset");
        }
        // The UI prefab path is fixed and only the skeleton data asset, picked by name from the
        // skin asset, varies; no instance is made here, so the assignment is applied to the object
        // the resource load returns.
        var ballGo = MonoSingleton<ResourceManager>.Instance.Load<GameObject>(PATH_BALL_PREFAB_UI);

        ballGo.GetComponent<Spine.Unity.SkeletonGraphic>().skeletonDataAsset = _ballSkinAsset.GetAsset(name);
        return ballGo;
    }
}

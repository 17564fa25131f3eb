/*
 * Tile-painting editor for field maps. Start builds one palette button per tile in tilesData, and
 * a click selects that tile. While the mouse button is held, the cell under the pointer takes the
 * selected tile, and its id is written into fieldConfig.Tiles. LoadMap parses a FieldConfig from
 * "Fields/" plus the typed name, replaces the shown field and applies tiles. SaveOpenMap writes
 * the config back under the current name.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapEditor : MonoBehaviour
{
    public Text inputTextfield;
    public RectTransform tilesPanel;
    public RectTransform tilePrefab;
    public TilesData tilesData;
    public Field fieldPrefab;

    private FieldConfig fieldConfig;

    private Field fieldHolder;
    private TilesData.Tile selectedTile;

    void Start()
    {
        InitializeTileList();
        // The selection starts as id 0 with the first palette sprite, so tilesData.tiles must hold
        // at least one entry.
        selectedTile = new TilesData.Tile(0);
        selectedTile.sprite = tilesData.tiles[0].sprite;
    }

    void Update()
    {
        if(Input.GetMouseButton(0))
        {
            MouseDown();     
        }
    }

    void ClearData()
    {
        if (fieldHolder != null)
        {
            Destroy(fieldHolder.gameObject);
        }
    }

    public void LoadMap()
    {
        // Destroys the previously shown field before a new one is created.
        ClearData();
        JSONHelper<FieldConfig> jsonManager = new JSONHelper<FieldConfig>();
        fieldConfig = jsonManager.ParseFrom("Fields/" + inputTextfield.text);
        Create(fieldConfig);
    }

    public void SaveOpenMap()
    {
        SaveMap(fieldConfig);
    }

    public void SaveMap(FieldConfig config)
    {
        JSONHelper<FieldConfig> jsonManager = new JSONHelper<FieldConfig>();
        jsonManager.Save(config, "Fields/" + inputTextfield.text);
    }

    private void Create(FieldConfig config)
    {
        fieldHolder = Instantiate(fieldPrefab, Vector3.zero, Quaternion.identity);
        fieldHolder.Grid = Field.GetGrid(fieldHolder, config);
        // The field is placed at a fixed world position.
        fieldHolder.transform.position = new Vector3(-7.28f, 4.13f, 0 );

        for (int h = 0; h < config.Heidht; h++)
        {
            for (int w = 0; w < config.Width; w++)
            {
                // Tiles is indexed [row, column], matching Heidht and Width.
                fieldHolder.Grid[h, w].Tile = tilesData.GetById(config.Tiles[h, w]);
            }
        }
    }

    private void InitializeTileList()
    {
        foreach (TilesData.Tile t in tilesData.tiles)
        {
            RectTransform iTile = Instantiate(tilePrefab);
            iTile.GetComponent<MapTile>().Initialize(t.id, t.sprite);
            // Each lambda captures its own iTile, so every button selects the tile it was built
            // for.
            iTile.GetComponent<Button>().onClick.AddListener(() =>
            {
                SelectTile(iTile.GetComponent<MapTile>());
            });
            iTile.SetParent(tilesPanel, false);
        }
    }

    public void SelectTile(MapTile mapTile)
    {
        selectedTile.id = mapTile.ID;
        selectedTile.sprite = mapTile.Sprite;
    }

    private void AssignSelected(Cell targetCell)
    {
        targetCell.Tile = selectedTile;
        // Y is the row and X the column, the same order Create reads.
        fieldConfig.Tiles[targetCell.PositionP.Y, targetCell.PositionP.X] = (short) targetCell.Tile.id;
    }

    private void MouseDown()
    {
        // Paints with the mouse button or a single touch; a multi-touch gesture paints nothing.
        if (Input.touches.Length > 1)
            return;
        
        // A ray with zero direction only returns the collider under the pointer's world position.
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

        if (hit.collider != null && hit.collider.GetComponent<Cell>())
        {
            AssignSelected(hit.collider.GetComponent<Cell>());
        }
    }
}

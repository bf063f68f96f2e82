/*
 * Keeps one fog object over each map tile and removes those near living friendly squads. Start
 * must run first, because every other method reads the map layout, the player's sight and the
 * squad positions from the EditorGUIScript on the same object. FullFog covers every empty tile.
 * UpdateFog with wait 0 uncovers at once and then lets Update uncover again every 0.2 s of game
 * time as squads move. RemoveFog destroys all pieces and stops that.
 */
using UnityEngine;

[System.Serializable]
public class FogScript : MonoBehaviour
{
    // the fog piece prefab
    public GameObject fogPrefab;

    // the fog piece over each tile, null when uncovered
    public GameObject[] fog;

    // the gui script
    private EditorGUIScript gui;

    // the map is covered
    private bool covered;

    // uncover as the squads move
    private bool uncovering;

    // the uncover timer
    private float fogTimer;

    public virtual void Start()
    {
        gui = (EditorGUIScript)GetComponent(typeof(EditorGUIScript));
    }

    public virtual void Update()
    {
        if (!uncovering)
            return;
        fogTimer += Time.deltaTime;
        if (fogTimer < 0.2f)
            return;
        fogTimer = 0;
        UncoverSight();
    }

    // covers every tile with fog
    public virtual void FullFog()
    {
        int i;

        // sized once from totalSize; later calls fill only empty slots, so pieces still in place
        // are kept.
        if (fog == null)
            fog = new GameObject[gui.totalSize];
        for (i = 0; i < fog.Length; i++)
        {
            if (fog[i] != null)
                continue;
            fog[i] = (GameObject)Instantiate(fogPrefab);
            fog[i].name = "fog" + i;
            // tile i lies in column i % tilesX and row i / tilesX, centred half a tile back: with
            // tilesX 10, tile 23 sits at x tilesStartX + 2.5 and z tilesStartZ - 2.5.
            fog[i].transform.position = new Vector3(i % gui.tilesX + gui.tilesStartX - 0.5f, 2, gui.tilesStartZ - i / gui.tilesX - 0.5f);
        }
        covered = true;
        uncovering = false;
    }

    // covers the map if needed; with wait 0 uncovers what the friendly squads see
    public virtual void UpdateFog(int wait)
    {
        if (!covered)
            FullFog();
        if (wait != 0)
            return;
        UncoverSight();
        uncovering = true;
        fogTimer = 0;
    }

    // uncovers the whole map
    public virtual void RemoveFog()
    {
        int i;

        if (fog != null)
            for (i = 0; i < fog.Length; i++)
            {
                Destroy(fog[i]);
                fog[i] = null;
            }
        covered = false;
        uncovering = false;
    }

    // uncovers the tiles within the player's sight of each friendly squad
    private void UncoverSight()
    {
        int n;
        int i;
        int col;
        int row;
        int minCol;
        int maxCol;
        int minRow;
        int maxRow;
        float r;
        float x;
        float z;
        float dx;
        float dz;

        r = gui.playerSight;
        // sight scaled to tiles: playerSight 14 gives r 3.
        r = r / 7 + 1;
        for (n = 0; n < gui.numFriendlySquads; n++)
        {
            if (gui.deletedFriendlySquads[n] != 0)
                continue;
            x = gui.friendlySquadX[n];
            z = gui.friendlySquadZ[n];

            // the tiles around the squad
            minCol = (int)Mathf.Floor(x - r) - gui.tilesStartX;
            // the box gets two extra columns and rows on one side and is clamped to the grid; the
            // distance test below drops its corners.
            maxCol = (int)Mathf.Floor(x + r) - gui.tilesStartX + 2;
            minRow = gui.tilesStartZ - 2 - (int)Mathf.Floor(z + r);
            maxRow = gui.tilesStartZ - (int)Mathf.Floor(z - r);
            if (minCol < 0)
                minCol = 0;
            if (maxCol > gui.tilesX - 1)
                maxCol = gui.tilesX - 1;
            if (minRow < 0)
                minRow = 0;
            if (maxRow > gui.tilesZ - 1)
                maxRow = gui.tilesZ - 1;

            for (row = minRow; row <= maxRow; row++)
                for (col = minCol; col <= maxCol; col++)
                {
                    i = col + row * gui.tilesX;
                    if (fog[i] == null)
                        continue;
                    dx = col + gui.tilesStartX - 0.5f - x;
                    dz = gui.tilesStartZ - row - 0.5f - z;
                    // a tile is uncovered only when its centre lies within r of the squad.
                    if (dx * dx + dz * dz > r * r)
                        continue;
                    Destroy(fog[i]);
                    fog[i] = null;
                }
        }
    }
}

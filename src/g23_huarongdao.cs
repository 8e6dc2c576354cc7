/*
 * Runs a sliding-block puzzle on an x by y grid, where each piece is a UI transform dragged along
 * one axis. OnEnable lays out a fixed start: coordinate holds each piece's number at its anchor
 * cell, and grid holds that number in every cell the piece covers. A drag asks moveCheck how many
 * cells are free on each side and lets the piece follow the pointer within that range. On release
 * the piece snaps to whole cells, update rewrites both arrays and check runs. A piece's parent
 * name sets its shape: "1" and "5" span two cells across, "2" two up, "3" three across and "4"
 * three up.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class g23_huarongdao : baseGuizi
{
    public Transform[] cubes;
    public int x;
    public int y;
    public float deviateX;
    public float deviateY;
    public float width;
    /// <summary>
    /// The anchor of a two-cell piece is its lower-index cell and that of a three-cell piece is its
    /// middle cell. 0 means an empty cell in grid and no anchor in coordinate.
    /// </summary>
    int[,] grid;
    int[,] coordinate; //coordinate某位置的值表示第几个物体

    Canvas canvas;
    RectTransform rectTransform;
    /// <summary>
    /// Stays true between gestures. The first onDrag of a gesture captures the limits and start
    /// positions and clears it, and onEndDrag sets it again. The one flag serves every piece.
    /// </summary>
    bool isStart = true;

    int min;
    int max;
    float startX;
    float startY;
    Vector3 startPos;
    Vector3 nowPos;
    /// <summary>
    /// Pieces under parents "1", "3" and "5" get the X handlers and the rest get the Y handlers, so
    /// each piece moves on one axis only.
    /// </summary>
    void Start()
    {
        canvas = GameObject.Find("Canvas_tx").GetComponent<Canvas>();
        rectTransform = canvas.transform as RectTransform;
        for (int i = 0; i < cubes.Length; i++)
        {
            if (cubes[i].parent.name.Equals("1") || cubes[i].parent.name.Equals("3") || cubes[i].parent.name.Equals("5"))
            {
                NewEventInterface.AddOnEvent(cubes[i], dragX, "onDrag");
                NewEventInterface.AddOnEvent(cubes[i], onEndDragX, "onEndDrag");
            }
            else
            {
                NewEventInterface.AddOnEvent(cubes[i], dragY, "onDrag");
                NewEventInterface.AddOnEvent(cubes[i], onEndDragY, "onEndDrag");
            }
        }
    }
    /// <summary>
    /// Rebuilds the fixed start layout each time the object is enabled, so progress is discarded.
    /// The hard-coded anchors reach column 5 and row 5, so x and y must be at least 6, and cubes
    /// must hold at least eleven pieces.
    /// </summary>
    private void OnEnable()
    {
        base.OnEnable();
        grid = new int[x,y];
        coordinate = new int[x, y];
        for (int i = 0; i < x; i++)
        {
            for (int j = 0; j < y; j++)
            {
                coordinate[i, j] = 0;
            }
        }
        coordinate[0, 3] = 1;
        coordinate[1, 4] = 2;
        coordinate[2, 4] = 3;
        coordinate[2, 2] = 4;
        coordinate[0, 1] = 5;
        coordinate[5, 2] = 6;
        coordinate[5, 0] = 7;
        coordinate[4, 5] = 8;
        coordinate[4, 4] = 9;
        coordinate[3, 2] = 10;
        coordinate[0, 0] = 11;

        for (int i = 0; i < x; i++)
        {
            for (int j = 0; j < y; j++)
            {
                grid[i, j] = 0;
            }
        }
        for (int i = 0; i < x; i++)
        {
            for (int j = 0; j < y; j++)
            {
                if (coordinate[i, j] != 0)
                {
                    // Piece number k is cubes[k-1]. Its position is the centre of the cells it
                    // covers.
                    string name = cubes[coordinate[i, j] - 1].parent.name;
                    if (name.Equals("1") || name.Equals("5"))//横向2
                    {
                        grid[i, j] = coordinate[i, j];
                        grid[i + 1, j] = coordinate[i, j];
                        // The half width centres a two-cell piece between its two cells: anchor
                        // column 2, width 100 and deviateX 0 give x = 250.
                        cubes[coordinate[i, j] - 1].localPosition = new Vector3(width * i + deviateX+width/2, width * j + deviateY);
                    }
                    else if (name.Equals("2"))//纵向2
                    {
                        grid[i, j] = coordinate[i, j];
                        grid[i, j + 1] = coordinate[i, j];
                        cubes[coordinate[i, j] - 1].localPosition = new Vector3(width * i + deviateX, width * j + deviateY+width/2);
                    }
                    else if (name.Equals("3"))//横向3
                    {
                        grid[i, j] = coordinate[i, j];
                        grid[i + 1, j] = coordinate[i, j];
                        grid[i - 1, j] = coordinate[i, j];
                        cubes[coordinate[i, j] - 1].localPosition = new Vector3(width * i + deviateX, width * j + deviateY);
                    }
                    else if (name.Equals("4"))//纵向3
                    {
                        grid[i, j] = coordinate[i, j];
                        grid[i, j + 1] = coordinate[i, j];
                        grid[i, j - 1] = coordinate[i, j];
                        cubes[coordinate[i, j] - 1].localPosition = new Vector3(width * i + deviateX, width * j + deviateY);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs on every onDrag of a horizontal piece. The first event of a gesture finds the piece's
    /// anchor by its number, stores the free cells to the left in min and to the right in max, and
    /// records the start positions. Each event then moves the piece by the pointer's horizontal
    /// offset, but only while that offset stays strictly between -width*min and width*max;
    /// otherwise the piece holds its last position.
    /// </summary>
    void dragX(Transform go)
    {
        if (isStart)
        {
            for (int i = 0; i < x; i++)
            {
                for (int j = 0; j < y; j++)
                {
                    if (coordinate[i, j] == int.Parse(go.name))
                    {
                        min = moveCheck(0, i, j, go.parent.name);
                        max = moveCheck(2, i, j, go.parent.name);
                    }
                }
            }
            startX = go.localPosition.x;
            startPos = mouseToCanvas();
            isStart = false;
        }
        nowPos = mouseToCanvas();
        if ((nowPos.x - startPos.x > -width * min) && (nowPos.x - startPos.x < width * max))
        {
            go.localPosition = new Vector3(startX + (nowPos.x - startPos.x), go.localPosition.y);
        }
    }
    /// <summary>
    /// Uses the last pointer position seen by dragX. Inside the range the offset is truncated
    /// toward zero, so 1.7 cells moves 1 cell and -0.6 cells moves none. Beyond a limit the piece
    /// goes exactly min cells left or max cells right. The tween and update use the same count,
    /// which keeps the drawn piece and the arrays in step.
    /// </summary>
    void onEndDragX(Transform go)
    {
        isStart = true;
        if ((nowPos.x - startPos.x > -width * min) && (nowPos.x - startPos.x < width * max))
        {
            int tempMove = (int)((nowPos.x - startPos.x) / width);
            go.DOLocalMoveX(startX + (tempMove * width), 0.5f);
            update(go, 0, tempMove);
        }
        else if (nowPos.x - startPos.x <= -width * min)
        {
            go.DOLocalMoveX(startX - min * width, 0.5f);
            update(go, 0, -min);
        }
        else if (nowPos.x - startPos.x >= width * max) {
            go.DOLocalMoveX(startX + max * width, 0.5f);
            update(go, 0, max);
        }
        check();
    }
    /// <summary>
    /// Vertical counterpart of dragX: min counts the free cells downward (moveCheck direction 3)
    /// and max counts them upward (direction 1).
    /// </summary>
    void dragY(Transform go)
    {
        if (isStart)
        {
            for (int i = 0; i < x; i++)
            {
                for (int j = 0; j < y; j++)
                {
                    if (coordinate[i, j] == int.Parse(go.name))
                    {
                        min = moveCheck(3, i, j, go.parent.name);
                        max = moveCheck(1, i, j, go.parent.name);
                    }
                }
            }
            startY = go.localPosition.y;
            startPos = mouseToCanvas();
            isStart = false;
        }
        nowPos = mouseToCanvas();
        if ((nowPos.y - startPos.y > -width * min) && (nowPos.y - startPos.y < width * max))
        {
            go.localPosition = new Vector3(go.localPosition.x, startY + (nowPos.y - startPos.y));
        }
    }
    void onEndDragY(Transform go)
    {
        isStart = true;
        if ((nowPos.y - startPos.y > -width * min) && (nowPos.y - startPos.y < width * max))
        {
            int tempMove = (int)((nowPos.y - startPos.y) / width);
            go.DOLocalMoveY(startY + (tempMove * width), 0.5f);
            update(go, 1, tempMove);
        }
        else if (nowPos.y - startPos.y <= -width * min)
        {
            go.DOLocalMoveY(startY - min * width, 0.5f);
            update(go, 1, -min);
        }
        else if (nowPos.y - startPos.y >= width * max)
        {
            go.DOLocalMoveY(startY + max * width, 0.5f);
            update(go, 1, max);
        }
        check();
    }
    /// <summary>
    /// Counts the free cells in one direction by stepping the anchor until it meets a board edge or
    /// an occupied cell. Looking left or down, a three-cell piece checks two cells past its middle
    /// anchor and stops at index 1, while a two-cell piece checks one cell and stops at index 0.
    /// Looking up or right, every piece checks two cells past its anchor and stops at y-2 or x-2.
    /// Example: a two-cell horizontal piece anchored at column 1, with column 0 empty, returns 1
    /// leftward.
    /// </summary>
    int moveCheck(int direction, int objX, int objY, string type)//0左,1上,2右,3下
    {
        int move = 0;
        if (direction == 0)
        {
            if (type.Equals("3"))
            {
                while (objX != 1 && grid[objX - 2, objY] == 0)
                {
                    move++;
                    objX--;
                }
            }
            else
            {
                while (objX != 0 && grid[objX - 1, objY] == 0)
                {
                    move++;
                    objX--;
                }
            }
        }
        else if (direction == 1)
        {
            while (objY != y - 2 && grid[objX, objY + 2] == 0)
            {
                move++;
                objY++;
            }
        }
        else if (direction == 2)
        {
            while (objX != x - 2 && grid[objX + 2, objY] == 0)
            {
                move++;
                objX++;
            }
        }
        else if (direction == 3)
        {
            if (type.Equals("4"))
            {
                while (objY != 1 && grid[objX, objY - 2] == 0)
                {
                    move++;
                    objY--;
                }
            }
            else
            {
                while (objY != 0 && grid[objX, objY - 1] == 0)
                {
                    move++;
                    objY--;
                }
            }
        }
        return move;
    }
    /// <summary>
    /// Shifts the piece by move cells in both arrays, with negative values for left or down. Here
    /// direction 0 is the x axis and 1 the y axis, unlike moveCheck's four codes. Old cells are
    /// cleared before new ones are written, so an overlapping shift of one cell still leaves every
    /// covered cell filled.
    /// </summary>
    void update(Transform go, int direction, int move)
    {
        string objType = go.parent.name;
        //move为移动的格子数
        //先更新coordinate坐标
        for (int i = 0; i < x; i++)
        {
            for (int j = 0; j < y; j++)
            {
                if (coordinate[i, j] == int.Parse(go.name))
                {
                    if (direction == 0)
                    {
                        coordinate[i, j] = 0;
                        coordinate[i + move, j] = int.Parse(go.name);
                        if (objType.Equals("1") || objType.Equals("5"))
                        {
                            grid[i, j] = 0;
                            grid[i + 1, j] = 0;
                            grid[i + move, j] = int.Parse(go.name);
                            grid[i + 1 + move, j] = int.Parse(go.name);
                        }
                        else if (objType.Equals("3"))
                        {
                            grid[i - 1, j] = 0;
                            grid[i, j] = 0;
                            grid[i + 1, j] = 0;
                            grid[i - 1 + move, j] = int.Parse(go.name);
                            grid[i + move, j] = int.Parse(go.name);
                            grid[i + 1 + move, j] = int.Parse(go.name);
                        }
                    }
                    else if (direction == 1)
                    {
                        coordinate[i, j] = 0;
                        coordinate[i, j + move] = int.Parse(go.name);
                        if (objType.Equals("2"))
                        {
                            grid[i, j] = 0;
                            grid[i, j + 1] = 0;
                            grid[i, j + move] = int.Parse(go.name);
                            grid[i, j + 1 + move] = int.Parse(go.name);
                        }
                        else if (objType.Equals("4"))
                        {
                            grid[i, j - 1] = 0;
                            grid[i, j] = 0;
                            grid[i, j + 1] = 0;
                            grid[i, j - 1 + move] = int.Parse(go.name);
                            grid[i, j + move] = int.Parse(go.name);
                            grid[i, j + 1 + move] = int.Parse(go.name);
                        }
                    }
                    // Stops at the first match. With a positive move, the scan would otherwise
                    // reach the anchor again at its new cell and shift it a second time.
                    return;
                }
            }
        }
    }
    /// <summary>
    /// The puzzle is solved when piece 1's anchor sits at column 4, row 3 and GetCanOp allows it.
    /// </summary>
    void check()
    {
        if (coordinate[4,3] == 1 && GetCanOp())
        {
            OtherCheck();
        }
    }

    /// <summary>
    /// Maps the pointer's screen position into the canvas RectTransform's local space through the
    /// canvas camera. Drag offsets are differences between these points.
    /// </summary>
    Vector3 mouseToCanvas()
    {
        Vector2 localPoint;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(
            rectTransform, Input.mousePosition, canvas.worldCamera, out localPoint))
        {
            rectTransform.anchoredPosition = localPoint;
        }
        return localPoint;
    }
   
}

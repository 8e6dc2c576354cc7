/*
 * Runs a placement puzzle on a UI board: the player selects a piece from the `pieces` row and then
 * places it on a cell of `grids`. piecesOnBoard records where each piece sits. PieceClick toggles
 * the selection, which is shown by the piece's first child. BoardClick either places the selected
 * piece or returns a cell's piece to the row. Only after a placement does Check compare the
 * mapping with two configured answers, and on a match it activates `click` and sends it a
 * synthetic pointer click. The fields are static, so the mapping and selection are shared by all
 * instances and survive disabling; OnEnable redraws the board from them.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChessGameController : MonoBehaviour
{
    /// <summary>
    /// Index i is the sibling index of a piece under `pieces`, and the value is the sibling index
    /// of the grid cell holding it, or -1 while the piece is off the board. The length comes from
    /// piecesOnBoardAnswer.Length, so `pieces` needs at least that many children.
    /// </summary>
    private static List<int> piecesOnBoard;
    private static Transform selectedTransform;      

    [SerializeField] private Transform grids;
    [SerializeField] private Transform pieces;
    
    [SerializeField] private GameObject click;
    
    /// <summary>
    /// Accepted answers use the same format as piecesOnBoard; Check also accepts each one with
    /// entries 3 and 4 swapped, so each array needs at least five entries.
    /// </summary>
    [SerializeField] private int[] piecesOnBoardAnswer;
    [SerializeField] private int[] piecesOnBoardAnswer1;

    private void Start()
    {
        // Unity runs the first OnEnable before Start, so this resets the mapping built or restored
        // there: every piece is off the board, shown in the row and unselected.
        piecesOnBoard = new List<int>();
        for (int i = 0; i < piecesOnBoardAnswer.Length; i++)
        {
            piecesOnBoard.Add(-1);
        }
        for (int i = 0; i < piecesOnBoard.Count; i++)
        {
            pieces.GetChild(i).gameObject.SetActive(true);
            pieces.GetChild(i).GetChild(0).gameObject.SetActive(false);
                       
            selectedTransform = null;
        }
    }
    

    private void OnEnable()
    {
        // OnEnable can run before Start on first activation, so the list may still be null here
        // and is built the same way Start builds it.
        if (piecesOnBoard == null)
        {
            piecesOnBoard = new List<int>();
            for (int i = 0; i < piecesOnBoardAnswer.Length; i++)
            {
                piecesOnBoard.Add(-1);
            }
        }
        for (int i = 0; i < piecesOnBoard.Count; i++)
        {
            // A placed piece is hidden in the row and its sprite is copied onto the cell it
            // occupies.
            if (piecesOnBoard[i] >= 0)
            {
                pieces.GetChild(i).gameObject.SetActive(false);
                grids.GetChild(piecesOnBoard[i]).GetComponent<Image>().sprite =
                    pieces.GetChild(i).GetChild(0).GetComponent<Image>().sprite;
            }
            else
            {
                pieces.GetChild(i).gameObject.SetActive(true);
                // A piece in the row shows its highlight child only if it is the selected piece.
                if (selectedTransform == null || selectedTransform != pieces.GetChild(i))
                {
                    pieces.GetChild(i).GetChild(0).gameObject.SetActive(false);
                }
                else if (selectedTransform != null && selectedTransform == pieces.GetChild(i))
                {
                    pieces.GetChild(i).GetChild(0).gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Clicking the selected piece again deselects it, and clicking another piece moves the
    /// highlight to it; for example, clicking A, then B, then B leaves nothing selected.
    /// </summary>
    public void PieceClick(Transform tr)
    {
        if (selectedTransform != null)
        {
            selectedTransform.GetChild(0).gameObject.SetActive(false);
        }

        if (selectedTransform != tr)
        {
            selectedTransform = tr;
            selectedTransform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            selectedTransform = null;
        }
    }

    public void BoardClick(Transform tr)
    {
        // With nothing selected, clicking an occupied cell lifts its piece back into the row,
        // fades the cell to transparent with zero duration, and marks the piece -1; clicking an
        // empty cell does nothing.
        if (selectedTransform == null)
        {
            for (int i = 0; i < piecesOnBoard.Count; i++)
            {
                if (piecesOnBoard[i] == tr.GetSiblingIndex())
                {
                    pieces.GetChild(i).gameObject.SetActive(true);
                    tr.GetComponent<Image>().DOFade(0, 0);
                    piecesOnBoard[i] = -1;
                    return;
                }
            }
            return;
        }
        else
        {
            // An occupied cell refuses a new piece and the selection is kept.
            for (int i = 0; i < piecesOnBoard.Count; i++)
            {
                if (piecesOnBoard[i] == tr.GetSiblingIndex())
                {
                    return;
                }
            }
            audioManager.GetInstance().PlaySoundEffect("music/放上棋子的音效");

            // The selected piece's own sibling index is its key in piecesOnBoard; the sprite is
            // copied before selectedTransform is cleared, because the copy reads from it.
            piecesOnBoard[selectedTransform.GetSiblingIndex()] = tr.GetSiblingIndex();
            selectedTransform.GetChild(0).gameObject.SetActive(false);
            selectedTransform.gameObject.SetActive(false);
            tr.GetComponent<Image>().sprite = selectedTransform.GetChild(0).GetComponent<Image>().sprite;
            tr.GetComponent<Image>().DOFade(1, 0);
            selectedTransform = null;
        }
        Check();
    }

    void Check()
    {
        // Entries 3 and 4 are swapped in a copy, so an answer of {5, 1, 0, 7, 8} also accepts {5,
        // 1, 0, 8, 7}.
        List<int> list =piecesOnBoardAnswer.ToList();
        int a = list[3];
        list[3] = list[4];
        list[4] = a;
        
        if ((list.SequenceEqual(piecesOnBoard))||
            (piecesOnBoardAnswer.ToList().SequenceEqual(piecesOnBoard)))
        {
            // `click` is activated first, then sent a pointer click, so its click handler runs as
            // if the player had clicked it.
            click.SetActive(true);
            PointerEventData data = new PointerEventData(EventSystem.current);
            ExecuteEvents.Execute(click, data, ExecuteEvents.pointerClickHandler);
            return;
        }
        
        list =piecesOnBoardAnswer1.ToList();
        a = list[3];
        list[3] = list[4];
        list[4] = a;
        if ((list.SequenceEqual(piecesOnBoard))||
            (piecesOnBoardAnswer1.ToList().SequenceEqual(piecesOnBoard)))
        {
            click.SetActive(true);
            PointerEventData data = new PointerEventData(EventSystem.current);
            ExecuteEvents.Execute(click, data, ExecuteEvents.pointerClickHandler);
        }
    }
}

/*
 * Save disregards its argument and passes each node of the referenced operation's controller, in
 * turn, to that operation's own Save.
 */
using UnityEngine;

public class MiniGameSaveAllNodeSpriteSQLOperation : MiniGameSQLOperation {

    [SerializeField]
    private MiniGameNodeSpriteSQLOperation operation;

    public override void Load()
    {
        
    }

    public override void Save(GameObject go)
    {
        foreach (GameObject node in operation.controller.Nodes)
        {
            operation.Save(node);
        }
    }
}

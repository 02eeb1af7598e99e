/*
 * Serves tutorial step settings from a loaded table, one record per step ID. Load fills the table,
 * and each getter then looks up a record by ID through Record<Data>.GetData and reads one field of
 * it. The getters share no state of their own beyond that table.
 */
using UnityEngine;

/// <summary>
/// Tutorial steps (Tables/MKRP_TutorialTable), IDs 10001, 10002, ... in step order up to a FINISH
/// row. Unknown IDs give 0, empty text and the zero vector.
/// </summary>
public class TutorialData : GameData<TutorialData>
{
    public class Data : Record<Data>
    {
        public uint ContentType { get; private set; }      // TutorialScene.TUTORIAL_TYPE
        public string Title { get; private set; }
        public string Message { get; private set; }
        public uint TargetUI { get; private set; }         // TutorialScene.UITYPE, 0 : 없음
        public uint NextTime { get; private set; }         // 설명 단계가 넘어가는 시간 (초)
        public uint TargetID { get; private set; }         // 대상 몹 인덱스
        public uint Repeat { get; private set; }           // FIRE, ROLL 반복 횟수
        public float PosX { get; private set; }
        public float PosY { get; private set; }
        public float PosZ { get; private set; }
    }

    public override void Load()
    {
        // Every getter below reads from the records this call loads from the resource path.
        Record<Data>.Load("Tables/MKRP_TutorialTable");
    }

    public uint GetContentType(uint id)
    {
        Data data = Record<Data>.GetData(id);
        return data == null ? 0 : data.ContentType;
    }

    public string GetTitle(uint id)
    {
        Data data = Record<Data>.GetData(id);
        // A record whose Title is null also yields an empty string, so callers never receive null
        // from this getter.
        return data == null || data.Title == null ? string.Empty : data.Title;
    }

    public string GetMessage(uint id)
    {
        Data data = Record<Data>.GetData(id);
        // As with the title, a null Message in an existing record becomes an empty string.
        return data == null || data.Message == null ? string.Empty : data.Message;
    }

    public uint GetTargetUI(uint id)
    {
        Data data = Record<Data>.GetData(id);
        return data == null ? 0 : data.TargetUI;
    }

    public uint GetNextTime(uint id)
    {
        Data data = Record<Data>.GetData(id);
        return data == null ? 0 : data.NextTime;
    }

    public uint GetTargetID(uint id)
    {
        Data data = Record<Data>.GetData(id);
        return data == null ? 0 : data.TargetID;
    }

    public uint GetRepeat(uint id)
    {
        Data data = Record<Data>.GetData(id);
        return data == null ? 0 : data.Repeat;
    }

    public Vector3 GetPosition(uint id)
    {
        Data data = Record<Data>.GetData(id);
        // The position joins three separate columns; a row with PosX 1, PosY 0 and PosZ -2 gives
        // (1, 0, -2).
        return data == null ? Vector3.zero : new Vector3(data.PosX, data.PosY, data.PosZ);
    }
}

/*
 * Data table that returns every record whose mission_id matches, or an empty list if none match.
 */
using System.Collections.Generic;

public class ConfigProgressEventMission : BNDataTable<ConfigProgressEventMissionRecord>
{
    public List<ConfigProgressEventMissionRecord> GetListConfigProgressEventMission(int mission_id_)
    {
        return records.FindAll(x => x.mission_id == mission_id_);
    }
}

/// <summary>
/// march_event of s2c_marchinging_self_event_notify. 0, 1, 2, 3, 5 and 6 are numbered in the
/// handler's comments; event_fobid takes the free 4, and the two repeat starts follow 6.
/// </summary>
public enum _march_event
{
    event_begin = 0,
    event_attack_here = 1,
    event_att_end = 2,
    event_finished = 3,
    event_fobid = 4,
    event_effect = 5,
    event_back_home = 6,
    event_att_action = 7,
    event_back_home_action = 8,
}

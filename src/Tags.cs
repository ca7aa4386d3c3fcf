/*
 * Tag names shared by components that set or compare GameObject.tag. Each value has to exist in
 * the project's tag list, or assigning it fails. Several classes assign theirs in Awake.
 */
using UnityEngine;

public struct Tags {
    public static readonly string GUY = "Guy";
    public static readonly string GROUND_MOVER = "ground_mover";
    public static readonly string GROUND_BUNGLE = "ground_bungle";
    public static readonly string ZOMBIE_CREATE_AREA = "zombie_create_area";
    public static readonly string BACKGROUND_LEFT = "background_left";
    public static readonly string BACKGROUND_RIGHT = "background_right";
    public static readonly string ZOMBIE = "zombie";
    public static readonly string STUFF_BOX = "stuff_box";
    public static readonly string STUFF_PART = "stuff_part";
    public static readonly string GUY_HIT_HAND_L = "guy_hit_hand_l";
    public static readonly string GUY_HIT_HAND_R = "guy_hit_hand_r";
    /// <summary>
    /// Compared by StuffThink for breaking, and by Zombie for kick and slide hits.
    /// </summary>
    public static readonly string GUY_HIT_FIT = "guy_hit_fit";
    public static readonly string FALL_GUY = "fall_guy";
    public static readonly string COLLI_GROUND = "colli_ground";
    public static readonly string CAR = "car";
    public static readonly string WATER = "water";
}

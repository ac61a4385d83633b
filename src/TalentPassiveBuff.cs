/*
 * A Talent subtype that adds nothing to Talent's behaviour.
 */
using UnityEngine;

public class TalentPassiveBuff : Talent {

}

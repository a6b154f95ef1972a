// The fixed voice lines that VoiceManager.PlayFixedAction plays, each named after its clip.
public enum VfxFixedEvents {
	vfx_buy_one_get_one_free,
	vfx_i_got_a_gun,
	vfx_im_gonna_call_you_bessie,
	vfx_im_not_over_with_you,
	vfx_just_dont_chop_off_your_fingers,
	vfx_lets_do_it_quick,
	vfx_long_time_no_see,
	vfx_not_so_tough_are_you,
	vfx_not_you_again,
	vfx_oh_yeah,
	vfx_open_saseme,
	vfx_rollin_on_the_river,
	vfx_running_is_always_an_option,
	vfx_shoot_all_you_want,
	vfx_so_we_meet_again,
	vfx_so_you_brought_reinforcements,
	vfx_sweet,
	vfx_this_is_a_massacre,
	vfx_time_to_run,
	vfx_wait_what_just_happened
}

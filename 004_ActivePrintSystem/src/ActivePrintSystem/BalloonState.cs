/*
 * Names the states a notification balloon can be in.
 */
namespace ActivePrintSystem
{
	internal enum BalloonState{Nothing, NewDevice, Printing, Expired, ActivationNeeded};
}

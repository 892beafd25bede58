// Sample OnEnter script of the circle.
void main()
{
    SpeakString("You step into the circle.");
}

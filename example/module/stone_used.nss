// Sample OnUsed script of the portal stone.
void main()
{
    SpeakString("The stone hums.");
}

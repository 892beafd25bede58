// Sample OnClick script of the gate.
void main()
{
    SpeakString("The gate creaks.");
}

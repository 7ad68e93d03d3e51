// The start: does the host's part with the stand-ins in stubs/ and starts the plug-in.
Host.CreateContent();
Host.LoadPlugin();
Host.RunGame();

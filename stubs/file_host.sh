#!/bin/sh
# Stand-in for the file host that serves the default verbs list, which can't be reached here.
# Serves the folder holding VerbsList.xml on 127.0.0.1 with python3's http.server.
# Start the program with VERBS_BASE_URL=http://127.0.0.1:PORT/ (PORT is the first argument, 8000 by default).
cd "$(dirname "$0")/../src/Verbs_Checker/Verbs" || exit 1
exec python3 -m http.server "${1:-8000}" --bind 127.0.0.1

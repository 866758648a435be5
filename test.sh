#!/usr/bin/env bash
# Builds Program, then runs it under mono on a new SQLite database made from Book.sql.
cd "$(dirname "$0")" && dotnet build -v q -nologo || exit 1
root=$PWD dir=$(mktemp -d) passed=0 failed=0
trap 'rm -rf "$dir"' EXIT
cd "$dir" && sqlite3 books.db < "$root/Book.sql" || exit 1
run() { out=$(LANG=C.UTF-8 mono "$root/bin/Debug/net48/Program.exe" </dev/null 2>&1); }
check() { # name, then the lines the output must hold
  local name=$1 line; shift
  for line; do
    grep -qxF "$line" <<<"$out" || { echo "FAIL $name: no line '$line' in:"; echo "$out"; failed=$((failed + 1)); return; }
  done
  echo "ok $name"; passed=$((passed + 1))
}
books=("1 Азбука 10 10.15" "2 Букварь 20 20.25" "3 Математика 30 30.35" "4 География 40 40.45")
run; check "store and list" "Вставка данных в базу произошла успешно!" "${books[@]}"
sqlite3 books.db "INSERT INTO Book VALUES (5, 'Физика', 5, 1.5)"
run; check "error path and listing from the table" "Error!" "UNIQUE constraint failed: Book.IDBook" "${books[@]}" "5 Физика 5 1.5"
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
